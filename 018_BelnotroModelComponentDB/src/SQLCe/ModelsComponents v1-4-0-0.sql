-- Models and components database 1.4.0.0: the tables the data layer uses are unchanged from the
-- previous version.
GO
