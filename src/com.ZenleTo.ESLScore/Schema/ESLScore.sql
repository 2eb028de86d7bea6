-- The stock contest database (a .ESLScore file) at layout version 0.9, built from this file with
-- sqlite3 and embedded as com.ZenleTo.ESLScore.ESLScore.mdb. The declared types are Jet's: the Jet
-- stand-in (stubs/OleDb) types values by them (LONG/INTEGER -> Int32, YESNO -> Boolean, DOUBLE ->
-- Double, DATETIME -> DateTime, TEXT/MEMO -> String). Text compares ignore case, as in Jet.
-- The Contest table is left empty; new Contest(...) adds its single row.

CREATE TABLE Contest (
    Name                 TEXT(255) COLLATE NOCASE,
    ContestDate          DATETIME,
    Description          MEMO COLLATE NOCASE,
    Format               TEXT(8) COLLATE NOCASE,
    GroupSize            LONG,
    StartingGroup        TEXT(2) COLLATE NOCASE,
    MinLanding           LONG,
    MaxLanding           LONG,
    Version              TEXT(8) COLLATE NOCASE,
    LandingFormat        TEXT(8) COLLATE NOCASE,
    CDeltaMax            LONG,
    ContestAdminModuleId INTEGER,
    ContestId            INTEGER,
    ESLScoreInstanceId   INTEGER,
    OnlineEntryAllowed   YESNO NOT NULL DEFAULT 0,
    FirstDropRound       INTEGER NOT NULL DEFAULT 0,
    SecondDropRound      INTEGER NOT NULL DEFAULT 0,
    ClubName             TEXT(255) COLLATE NOCASE,
    CDName               TEXT(255) COLLATE NOCASE
);

-- PilotID is the AutoNumber; AMANumber is the key pilots are matched on.
CREATE TABLE Pilot (
    FirstName            TEXT(50) COLLATE NOCASE,
    LastName             TEXT(50) COLLATE NOCASE,
    Channel              TEXT(50) COLLATE NOCASE,
    StatusDropped        YESNO NOT NULL DEFAULT 0,
    FlightClass          LONG DEFAULT 0,
    AvgContestScore      DOUBLE DEFAULT 0,
    AMANumber            TEXT(50) COLLATE NOCASE NOT NULL UNIQUE,
    PilotID              INTEGER PRIMARY KEY AUTOINCREMENT
);

-- RoundStatus: Ready, Preview, Scored.
CREATE TABLE Round (
    RoundNumber          LONG PRIMARY KEY,
    TaskMinutes          LONG DEFAULT 0,
    TaskSeconds          LONG DEFAULT 0,
    RoundStatus          TEXT(50) COLLATE NOCASE
);

-- A flight is one pilot in one round. Times and scores start at 0; FlightStatus: Ready, Flown,
-- Scored, Locked, Unlocked. A pilot with flights cannot be deleted (PilotFlight).
CREATE TABLE Flight (
    FlightID               INTEGER PRIMARY KEY AUTOINCREMENT,
    PilotID                LONG,
    RoundNumber            LONG,
    GroupCode              TEXT(50) COLLATE NOCASE,
    WinchNumber            LONG,
    FlightMinutes          LONG NOT NULL DEFAULT 0,
    FlightSeconds          LONG NOT NULL DEFAULT 0,
    LandingScore           LONG NOT NULL DEFAULT 0,
    FlightStatus           TEXT(50) COLLATE NOCASE,
    FlightIsScored         LONG NOT NULL DEFAULT 0,
    RawFlightScore         LONG NOT NULL DEFAULT 0,
    RawCombinedScore       LONG NOT NULL DEFAULT 0,
    NormalizedScore        DOUBLE NOT NULL DEFAULT 0,
    CDeltaLandingScore     DOUBLE NOT NULL DEFAULT 0,
    NormalizedFlightScore  DOUBLE NOT NULL DEFAULT 0,
    NormalizedLandingScore DOUBLE NOT NULL DEFAULT 0,
    CONSTRAINT PilotFlight FOREIGN KEY (PilotID) REFERENCES Pilot (PilotID)
);

-- Scores entered online, as fetched from the contest web site (created at 0.7).
CREATE TABLE FlightAudit (
    ESLScoreInstanceID   INTEGER,
    FlightAuditId        INTEGER PRIMARY KEY,
    PilotId              INTEGER,
    PilotLastName        TEXT(255) COLLATE NOCASE,
    PilotFirstName       TEXT(255) COLLATE NOCASE,
    UserLastName         TEXT(255) COLLATE NOCASE,
    UserFirstName        TEXT(255) COLLATE NOCASE,
    RoundNumber          INTEGER,
    OrigFlightMinutes    INTEGER,
    OrigFlightSeconds    INTEGER,
    OrigLandingScore     INTEGER,
    FlightMinutes        INTEGER,
    FlightSeconds        INTEGER,
    LandingScore         INTEGER,
    ProcessedFlag        LOGICAL NOT NULL DEFAULT 0
);
