-- Tables of the Oracle production database that the AlrenoOracle output reaches (through
-- stubs/Oracle.DataAccess, on MariaDB here), with the columns its SQL uses (MySQL dialect).

-- Producer: Database.Initialize
CREATE TABLE IF NOT EXISTS anbieter_sd (
    anbid INT NOT NULL,
    hersteller VARCHAR(100),
    standort VARCHAR(100)
);

-- Metrological meter types: VtWztypSd.Read
CREATE TABLE IF NOT EXISTS vt_wztyp_sd (
    id_wztyp INT NOT NULL,
    rev_wztyp INT NOT NULL,
    materialnr VARCHAR(50),
    wztyp VARCHAR(100),
    metrolklasse VARCHAR(50),
    zulasszeichen VARCHAR(50),
    qmax DOUBLE,
    bemerkung VARCHAR(255),
    aenderungsdatum DATETIME
);

-- Test points of a meter type: VtPruefpunktSollSd.Read
CREATE TABLE IF NOT EXISTS vt_pruefpunkt_soll_sd (
    id_wztyp INT NOT NULL,
    rev_wztyp INT NOT NULL,
    pruefungsnr INT NOT NULL,
    qbezeichnung VARCHAR(20),
    q_soll DOUBLE,
    pruefzeit DOUBLE,
    pruefbereichmin DOUBLE,
    pruefbereichmax DOUBLE,
    negfehlerkalt DOUBLE,
    posfehlerkalt DOUBLE
);

-- Orders: Database.ReadOrders, ReadOrderDetails, UpdateOrderDetails (iststueck)
CREATE TABLE IF NOT EXISTS vt_auftrag_pd (
    auftragsnummer VARCHAR(50) NOT NULL,
    anbid INT,
    produktion_anbid INT,
    status VARCHAR(20),
    produktion_usestate INT DEFAULT 0,
    variantencode VARCHAR(100),
    erste_zaehlernr INT,
    prefix VARCHAR(20),
    suffix VARCHAR(20),
    zaehlwerk INT,
    erfasst_am DATETIME,
    sollende DATETIME,
    sollstueck INT,
    iststueck INT,
    zusatztext VARCHAR(255),
    znrlaenge INT,
    modul_param VARCHAR(255)
);

-- Serial number and radio address counters of an order: ReadOrderDetails, UpdateOrderDetails
CREATE TABLE IF NOT EXISTS vt_auft_zaehlernr_pd (
    auftragsnummer VARCHAR(50) NOT NULL,
    anbid INT,
    erste_nummer INT,
    ltz_nummer INT,
    akt_nummer INT,
    erste_adresse INT,
    ltz_adresse INT,
    prefix_adresse VARCHAR(20),
    suffix_adresse VARCHAR(20),
    akt_adresse INT
);

-- Stored test series and meter results that Results > DeleteFromOracleForm deletes on the
-- output's production connection
CREATE TABLE IF NOT EXISTS vt_pruefreihe_pd (
    anbid INT,
    id_pruefstand INT,
    id_wzpruefreihe INT
);

CREATE TABLE IF NOT EXISTS vt_pruefdurchfluss_pd (
    anbid INT,
    id_pruefstand INT,
    id_wzpruefreihe INT,
    pruefungsnr INT
);

CREATE TABLE IF NOT EXISTS vt_zaehler_pd (
    anbid INT,
    vt_fernum VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS vt_zaehler_pindex_pd (
    anbid INT,
    vt_fernum VARCHAR(50),
    pruefindex INT,
    id_pruefstand INT,
    id_wzpruefreihe INT
);

CREATE TABLE IF NOT EXISTS vt_ip_zaehler_pindex_pd (
    anbid INT,
    vt_fernum VARCHAR(50),
    pruefindex INT
);

CREATE TABLE IF NOT EXISTS vt_pruefreihe_ist_pd (
    anbid INT,
    vt_fernum VARCHAR(50),
    pruefungsnr INT,
    pruefindex INT
);
