-- Models and components database 1.3.0.2: the tables the data layer uses are unchanged from the
-- previous version.
GO
