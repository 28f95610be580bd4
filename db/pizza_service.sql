-- Schema and menu of PizzaService. PizzaDAL reads every table by column position,
-- so the column order of each table must stay as it is.
CREATE DATABASE pizza_service CHARACTER SET utf8mb4;
USE pizza_service;

CREATE TABLE kunden (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL,
    Vorname VARCHAR(100) NOT NULL,
    Telefonnummer VARCHAR(50) NOT NULL,
    Mail VARCHAR(100) NOT NULL,
    PLZ VARCHAR(10) NOT NULL,
    Ort VARCHAR(100) NOT NULL,
    `Straße` VARCHAR(100) NOT NULL,
    Hausnummer VARCHAR(10) NOT NULL
);

-- Typ: 0 Salat, 1 Pizza, 2 Pasta
CREATE TABLE speisen (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Typ INT NOT NULL,
    Name VARCHAR(100) NOT NULL,
    Preis_klein DECIMAL(6,2) NOT NULL,
    `Preis_groß` DECIMAL(6,2) NOT NULL
);

CREATE TABLE zutaten (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL
);

CREATE TABLE speisenzutaten (
    SpeiseID INT NOT NULL,
    ZutatID INT NOT NULL,
    PRIMARY KEY (SpeiseID, ZutatID)
);

CREATE TABLE extra_zutaten (
    ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL,
    Preis DECIMAL(6,2) NOT NULL
);

INSERT INTO speisen (ID, Typ, Name, Preis_klein, `Preis_groß`) VALUES
    (1, 1, 'Margherita', 6.50, 8.50),
    (2, 1, 'Salami', 7.50, 9.50),
    (3, 1, 'Funghi', 7.00, 9.00),
    (4, 2, 'Spaghetti Bolognese', 7.50, 9.00),
    (5, 2, 'Penne Arrabbiata', 7.00, 8.50),
    (6, 0, 'Insalata Mista', 5.00, 7.00),
    (7, 0, 'Caprese', 6.00, 8.00);

INSERT INTO zutaten (ID, Name) VALUES
    (1, 'Tomatensauce'),
    (2, 'Mozzarella'),
    (3, 'Salami'),
    (4, 'Champignons'),
    (5, 'Hackfleisch'),
    (6, 'Chili'),
    (7, 'Blattsalat'),
    (8, 'Tomaten'),
    (9, 'Basilikum');

INSERT INTO speisenzutaten (SpeiseID, ZutatID) VALUES
    (1, 1), (1, 2),
    (2, 1), (2, 2), (2, 3),
    (3, 1), (3, 2), (3, 4),
    (4, 1), (4, 5),
    (5, 1), (5, 6),
    (6, 7), (6, 8),
    (7, 8), (7, 2), (7, 9);

INSERT INTO extra_zutaten (ID, Name, Preis) VALUES
    (1, 'Extra Mozzarella', 1.00),
    (2, 'Oliven', 0.80),
    (3, 'Peperoni', 0.80),
    (4, 'Zwiebeln', 0.50);
