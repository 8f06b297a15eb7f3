-- Stand-in for the Warehouse Pro database, which can't run here: the tables this program reads
-- and writes, for MariaDB (server type MySQL).
CREATE TABLE Objects (
    ID INTEGER NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Code VARCHAR(255) NOT NULL,
    Name VARCHAR(255) NOT NULL,
    PriceGroup INTEGER NOT NULL,
    IsVeryUsed INTEGER NOT NULL,
    GroupID INTEGER NOT NULL,
    Deleted INTEGER NOT NULL
);

CREATE TABLE Configuration (
    `Key` VARCHAR(255) NOT NULL,
    Value VARCHAR(255) NOT NULL,
    UserID INTEGER NOT NULL
);
