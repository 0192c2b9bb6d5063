CREATE TABLE Customers (
    CustomerID TEXT PRIMARY KEY,
    CompanyName TEXT NOT NULL,
    ContactName TEXT,
    Address TEXT,
    City TEXT,
    Country TEXT,
    Phone TEXT
);
INSERT INTO Customers VALUES
('ALFKI', 'Alfreds Futterkiste', 'Maria Anders', 'Obere Str. 57', 'Berlin', 'Germany', '030-0074321'),
('BLAUS', 'Blauer See Delikatessen', 'Hanna Moos', 'Forsterstr. 57', 'Mannheim', 'Germany', '0621-08460'),
('DRACD', 'Drachenblut Delikatessen', 'Sven Ottlieb', 'Walserweg 21', 'Aachen', 'Germany', '0241-039123'),
('QUICK', 'QUICK-Stop', 'Horst Kloss', 'Taucherstraße 10', 'Cunewalde', 'Germany', '0372-035188'),
('ANATR', 'Ana Trujillo Emparedados y helados', 'Ana Trujillo', 'Avda. de la Constitución 2222', 'México D.F.', 'Mexico', '(5) 555-4729'),
('ANTON', 'Antonio Moreno Taquería', 'Antonio Moreno', 'Mataderos  2312', 'México D.F.', 'Mexico', '(5) 555-3932'),
('AROUT', 'Around the Horn', 'Thomas Hardy', '120 Hanover Sq.', 'London', 'UK', '(171) 555-7788'),
('BSBEV', 'B''s Beverages', 'Victoria Ashworth', 'Fauntleroy Circus', 'London', 'UK', '(171) 555-1212'),
('BLONP', 'Blondesddsl père et fils', 'Frédérique Citeaux', '24, place Kléber', 'Strasbourg', 'France', '88.60.15.31'),
('GREAL', 'Great Lakes Food Market', 'Howard Snyder', '2732 Baker Blvd.', 'Eugene', 'USA', '(503) 555-7555');
