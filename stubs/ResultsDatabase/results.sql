-- Stand-in: the schema and a sample of the host program's results database (the host writes a
-- Jet/Access file; here it is SQLite). Make it with: sqlite3 FILE < results.sql
-- Declared types give the column types the code casts to: INT Int32, SMALLINT Int16 (ReportOrder and
-- quality Temperature are read as short), DOUBLE Double, TEXT String, BIT Boolean.
-- Each solution holds one kind of analysis run (the viewers select analysis results by SolutionID
-- alone), plus parametric, shortcut distillation and planning results:
--   1 product ranging (case 1), parametric analysis without cross-product (case 2)
--   2 capacity ranging   3 feedstock basket reduction   4 goal programming
--   5 (newest) feedstock ranging (case 1), parametric analysis with and without cross-product
--     (case 2), shortcut distillation (case 3)
-- Planning results (purchases, sales, inventories, capacities, blends) are written for case 1 of
-- solution 5 and copied, scaled, to every other case.

CREATE TABLE PrSolution (SolutionID INT, DateTime TEXT);
CREATE TABLE PrSolutionAnalysis (SolutionID INT, CaseID INT, Description TEXT, CaseDescription TEXT, ModelName TEXT);
CREATE TABLE PrRangeAnalysis (SolutionID INT, CaseID INT, RangeTypeID INT);
CREATE TABLE PrGoalAnalysis (SolutionID INT, CaseID INT);
CREATE TABLE PrParametricAnalysis (SolutionID INT, CaseID INT);
CREATE TABLE PrAnalysis (SolutionID INT, CaseID INT, AnalysisID INT, AnalysisName TEXT);
CREATE TABLE PrAnalysisVariable (SolutionID INT, CaseID INT, VariableID INT, Name TEXT);
CREATE TABLE PrAnalysisVariableResult (SolutionID INT, CaseID INT, AnalysisID INT, VariableID INT, Activity DOUBLE);
CREATE TABLE PrDisplay (SolutionID INT, CaseID INT, DisplayID INT, Name TEXT, Description TEXT);
CREATE TABLE PrAnalysisDisplayResult (SolutionID INT, CaseID INT, AnalysisID INT, DisplayID INT, Activity DOUBLE);
CREATE TABLE PrParaObj (SolutionID INT, CaseID INT, VariableID INT, GroupID INT, Name TEXT, Description TEXT,
	ValueBegin DOUBLE, ValueDelta DOUBLE, ValueEnd DOUBLE, Type INT, XprodID INT);
CREATE TABLE PrParaResult (SolutionID INT, CaseID INT, VariableID INT, Value DOUBLE, Activity DOUBLE, XprodValue DOUBLE);
CREATE TABLE PrDisplayResult (SolutionID INT, CaseID INT, DisplayID INT, VariableID INT, Value DOUBLE, Activity DOUBLE,
	MarginalValue DOUBLE, XprodID INT, XprodValue DOUBLE);
CREATE TABLE PrScdTempType (TempTypeID INT, Tag TEXT);
CREATE TABLE PrScd (SolutionID INT, CaseID INT, Description TEXT, CaseDescription TEXT, ModelName TEXT, TempTypeID INT);
CREATE TABLE PrScdUnit (SolutionID INT, CaseID INT, UnitID INT, Tag TEXT, Description TEXT, ReportOrder SMALLINT);
CREATE TABLE PrScdCut (SolutionID INT, CaseID INT, UnitID INT, CutID INT, ReportTag TEXT, Description TEXT,
	SITOP DOUBLE, SIBTM DOUBLE, ECPINT DOUBLE, ReportOrder SMALLINT);
CREATE TABLE PrScdQuality (SolutionID INT, CaseID INT, QualityID INT, ReportTag TEXT, Description TEXT, IsTemperature BIT,
	Temperature SMALLINT, IsEfficiency BIT, ReportOrder SMALLINT, AstmTest DOUBLE);
CREATE TABLE PrScdCutQuality (SolutionID INT, CaseID INT, UnitID INT, CutID INT, QualityID INT, TestValue DOUBLE, CalcValue DOUBLE);
CREATE TABLE PrScdCutControl (SolutionID INT, CaseID INT, UnitID INT, CutID INT, QualityID INT, Activity DOUBLE,
	MinValue DOUBLE, MaxValue DOUBLE);
CREATE TABLE PrScdCutTbp (SolutionID INT, CaseID INT, UnitID INT, CutID INT, SequenceID INT, Tbp DOUBLE, Estimated DOUBLE);
CREATE TABLE PrScdUnitTbp (SolutionID INT, CaseID INT, UnitID INT, SequenceID INT, Tbp DOUBLE, Estimated DOUBLE, Reconstituted DOUBLE);
CREATE TABLE PrScdCharge (SolutionID INT, CaseID INT, UnitID INT, SequenceID INT, Tag TEXT, TestValue DOUBLE, CalcValue DOUBLE,
	AstmTest DOUBLE);
CREATE TABLE PrCase (SolutionID INT, CaseID INT, Description TEXT);
CREATE TABLE PrModel (SolutionID INT, ModelID INT, ModelName TEXT);
CREATE TABLE PrDepot (SolutionID INT, DepotID INT, Description TEXT);
CREATE TABLE PrPeriod (SolutionID INT, CaseID INT, PeriodID INT, Description TEXT);
CREATE TABLE PrStream (SolutionID INT, CaseID INT, NodeID INT, StreamID INT, ReportTag TEXT, Description TEXT,
	ReportOrder SMALLINT, LiquidConversion DOUBLE);
CREATE TABLE PrPurchase (SolutionID INT, CaseID INT, PeriodID INT, NodeID INT, StreamID INT, Activity DOUBLE,
	MinValue DOUBLE, MaxValue DOUBLE);
CREATE TABLE PrSale (SolutionID INT, CaseID INT, PeriodID INT, NodeID INT, StreamID INT, MarketID INT, Activity DOUBLE,
	MinValue DOUBLE, MaxValue DOUBLE);
CREATE TABLE PrInventory (SolutionID INT, CaseID INT, PeriodID INT, NodeID INT, StreamID INT, Opening DOUBLE, Closing DOUBLE,
	Target DOUBLE, MinValue DOUBLE, MaxValue DOUBLE);
CREATE TABLE PrCapacity (SolutionID INT, CaseID INT, ModelID INT, CapacityID INT, Tag TEXT, Description TEXT, PeriodID INT,
	Activity DOUBLE, MinValue DOUBLE, MaxValue DOUBLE);
CREATE TABLE PrBlendRecipe (SolutionID INT, CaseID INT, NodeID INT, BlendID INT, StreamID INT, PeriodID INT,
	VolActivity DOUBLE, WgtActivity DOUBLE);
CREATE TABLE PrBlendVolume (SolutionID INT, CaseID INT, NodeID INT, StreamID INT, PeriodID INT, VolActivity DOUBLE,
	WgtActivity DOUBLE);

INSERT INTO PrSolution VALUES (1, '2024-01-15 09:30:00'), (2, '2024-02-12 14:05:00'), (3, '2024-03-04 10:45:00'),
	(4, '2024-04-22 16:20:00'), (5, '2024-05-30 08:10:00');
INSERT INTO PrSolutionAnalysis VALUES (1, 1, 'Product ranging', 'Summer products', 'GULF'),
	(1, 2, 'Crude price study', 'ANS cost sweep', 'GULF'), (2, 1, 'Capacity ranging', 'Unit capacities', 'GULF'),
	(3, 1, 'Basket reduction', 'Reduced crude slate', 'GULF'), (4, 1, 'Goal programming', 'Margin and throughput goals', 'GULF'),
	(5, 1, 'Feedstock ranging', 'Crude flexibility', 'GULF'), (5, 2, 'Price and capacity study', 'Brent price by CDU maximum', 'GULF');
-- RangeTypeID: 1 feedstock, 2 product, 3 capacity, 4 feedstock basket reduction (IterationType)
INSERT INTO PrRangeAnalysis VALUES (1, 1, 2), (2, 1, 3), (3, 1, 4), (5, 1, 1);
INSERT INTO PrGoalAnalysis VALUES (4, 1);
INSERT INTO PrParametricAnalysis VALUES (1, 2), (5, 2);

-- Ranging, basket reduction and goal programming: analyses, variables (IDs from 0) and results.
-- Basket reduction has exactly the analyses 0 (base) and 1 (reduced basket) for each variable.
INSERT INTO PrAnalysis VALUES (1, 1, 0, '!Base'), (1, 1, 1, 'MIN URG'), (1, 1, 2, 'MAX URG'), (1, 1, 3, 'MAX JET'),
	(2, 1, 0, '!Base'), (2, 1, 1, 'MIN CCD1'), (2, 1, 2, 'MAX CCD1'), (2, 1, 3, 'MAX CFC1'),
	(3, 1, 0, '!Base'), (3, 1, 1, 'Reduced basket'),
	(4, 1, 0, '!Base'), (4, 1, 1, 'Goal 1'), (4, 1, 2, 'Goal 2'),
	(5, 1, 0, '!Base'), (5, 1, 1, 'MIN ANS'), (5, 1, 2, 'MAX ANS'), (5, 1, 3, 'MIN BRT'), (5, 1, 4, 'MAX BRT');
INSERT INTO PrAnalysisVariable VALUES (1, 1, 0, 'URG'), (1, 1, 1, 'DSL'), (1, 1, 2, 'JET'),
	(2, 1, 0, 'CCD1'), (2, 1, 1, 'CRF1'), (2, 1, 2, 'CFC1'),
	(3, 1, 0, 'ANS'), (3, 1, 1, 'ARL'), (3, 1, 2, 'BRT'), (3, 1, 3, 'BON'), (3, 1, 4, 'DUB'), (3, 1, 5, 'FOR'),
	(3, 1, 6, 'KUW'), (3, 1, 7, 'MAY'), (3, 1, 8, 'OSE'), (3, 1, 9, 'TAP'), (3, 1, 10, 'URL'), (3, 1, 11, 'WTI'),
	(4, 1, 0, 'ANS'), (4, 1, 1, 'BRT'), (4, 1, 2, 'ARL'), (4, 1, 3, 'URG'), (4, 1, 4, 'DSL'),
	(5, 1, 0, 'ANS'), (5, 1, 1, 'BRT'), (5, 1, 2, 'ARL'), (5, 1, 3, 'WTI');
INSERT INTO PrAnalysisVariableResult VALUES
	(1, 1, 0, 0, 52.4), (1, 1, 0, 1, 38.1), (1, 1, 0, 2, 21.7), (1, 1, 1, 0, 44.0), (1, 1, 1, 1, 42.3), (1, 1, 1, 2, 24.9),
	(1, 1, 2, 0, 61.2), (1, 1, 2, 1, 33.5), (1, 1, 2, 2, 19.8), (1, 1, 3, 0, 49.6), (1, 1, 3, 1, 35.2), (1, 1, 3, 2, 27.4),
	(2, 1, 0, 0, 180.0), (2, 1, 0, 1, 42.5), (2, 1, 0, 2, 63.0), (2, 1, 1, 0, 150.0), (2, 1, 1, 1, 38.2), (2, 1, 1, 2, 55.4),
	(2, 1, 2, 0, 200.0), (2, 1, 2, 1, 46.8), (2, 1, 2, 2, 68.1), (2, 1, 3, 0, 187.5), (2, 1, 3, 1, 44.0), (2, 1, 3, 2, 72.0),
	(3, 1, 0, 0, 35.2), (3, 1, 0, 1, 28.4), (3, 1, 0, 2, 22.9), (3, 1, 0, 3, 18.6), (3, 1, 0, 4, 15.3), (3, 1, 0, 5, 12.8),
	(3, 1, 0, 6, 10.5), (3, 1, 0, 7, 9.7), (3, 1, 0, 8, 7.2), (3, 1, 0, 9, 5.9), (3, 1, 0, 10, 4.1), (3, 1, 0, 11, 2.6),
	(3, 1, 1, 0, 41.8), (3, 1, 1, 1, 33.0), (3, 1, 1, 2, 27.5), (3, 1, 1, 3, 21.2), (3, 1, 1, 4, 19.9), (3, 1, 1, 5, 0.0),
	(3, 1, 1, 6, 14.3), (3, 1, 1, 7, 0.0), (3, 1, 1, 8, 9.6), (3, 1, 1, 9, 0.0), (3, 1, 1, 10, 6.8), (3, 1, 1, 11, 0.0),
	(4, 1, 0, 0, 60.0), (4, 1, 0, 1, 45.0), (4, 1, 0, 2, 30.0), (4, 1, 0, 3, 48.5), (4, 1, 0, 4, 39.2),
	(4, 1, 1, 0, 62.5), (4, 1, 1, 1, 41.8), (4, 1, 1, 2, 33.6), (4, 1, 1, 3, 50.1), (4, 1, 1, 4, 37.7),
	(4, 1, 2, 0, 58.3), (4, 1, 2, 1, 47.9), (4, 1, 2, 2, 35.2), (4, 1, 2, 3, 46.9), (4, 1, 2, 4, 42.4),
	(5, 1, 0, 0, 80.0), (5, 1, 0, 1, 60.0), (5, 1, 0, 2, 40.0), (5, 1, 0, 3, 20.0),
	(5, 1, 1, 0, 55.0), (5, 1, 1, 1, 72.5), (5, 1, 1, 2, 49.0), (5, 1, 1, 3, 23.5),
	(5, 1, 2, 0, 110.0), (5, 1, 2, 1, 48.0), (5, 1, 2, 2, 31.5), (5, 1, 2, 3, 12.0),
	(5, 1, 3, 0, 88.5), (5, 1, 3, 1, 35.0), (5, 1, 3, 2, 52.0), (5, 1, 3, 3, 24.5),
	(5, 1, 4, 0, 70.0), (5, 1, 4, 1, 85.0), (5, 1, 4, 2, 33.0), (5, 1, 4, 3, 15.0);

-- Display variables: ranging, basket reduction and goal results per analysis; parametric results per step.
INSERT INTO PrDisplay VALUES (1, 1, 1, 'MARGIN', 'Gross margin'), (1, 1, 2, 'UTIL', 'Crude unit utilization'),
	(1, 2, 1, 'MARGIN', 'Gross margin'), (1, 2, 2, 'URGSAL', 'Gasoline sales'),
	(2, 1, 1, 'MARGIN', 'Gross margin'), (2, 1, 2, 'ENERGY', 'Fuel consumption'),
	(3, 1, 1, 'MARGIN', 'Gross margin'), (3, 1, 2, 'UTIL', 'Crude unit utilization'), (3, 1, 3, 'ENERGY', 'Fuel consumption'),
	(4, 1, 1, 'MARGIN', 'Gross margin'), (4, 1, 2, 'THRUPUT', 'Crude throughput'), (4, 1, 3, 'ENERGY', 'Fuel consumption'),
	(5, 1, 1, 'MARGIN', 'Gross margin'), (5, 1, 2, 'UTIL', 'Crude unit utilization'),
	(5, 2, 1, 'MARGIN', 'Gross margin'), (5, 2, 2, 'URGSAL', 'Gasoline sales');
INSERT INTO PrAnalysisDisplayResult VALUES
	(1, 1, 0, 1, 412.5), (1, 1, 0, 2, 88.0), (1, 1, 1, 1, 398.2), (1, 1, 1, 2, 84.5),
	(1, 1, 2, 1, 425.9), (1, 1, 2, 2, 91.2), (1, 1, 3, 1, 405.3), (1, 1, 3, 2, 86.7),
	(2, 1, 0, 1, 388.0), (2, 1, 0, 2, 21.4), (2, 1, 1, 1, 351.6), (2, 1, 1, 2, 18.9),
	(2, 1, 2, 1, 401.2), (2, 1, 2, 2, 23.7), (2, 1, 3, 1, 394.8), (2, 1, 3, 2, 22.5),
	(3, 1, 0, 1, 405.0), (3, 1, 0, 2, 92.5), (3, 1, 0, 3, 20.8), (3, 1, 1, 1, 396.3), (3, 1, 1, 2, 95.1), (3, 1, 1, 3, 19.6),
	(4, 1, 0, 1, 420.0), (4, 1, 0, 2, 175.0), (4, 1, 0, 3, 22.0), (4, 1, 1, 1, 431.5), (4, 1, 1, 2, 168.2),
	(4, 1, 1, 3, 21.3), (4, 1, 2, 1, 415.8), (4, 1, 2, 2, 181.6), (4, 1, 2, 3, 23.1),
	(5, 1, 0, 1, 436.0), (5, 1, 0, 2, 90.0), (5, 1, 1, 1, 428.4), (5, 1, 1, 2, 87.2), (5, 1, 2, 1, 441.7),
	(5, 1, 2, 2, 93.6), (5, 1, 3, 1, 430.9), (5, 1, 3, 2, 85.8), (5, 1, 4, 1, 439.2), (5, 1, 4, 2, 94.1);

-- Parametric analysis. Type: 1 price (a negative begin value is a cost), 2 min, 3 max, 4 fix, 5 spec.
-- XprodID -1 means no cross-product; variable 2 of solution 5 is crossed with variable 1 (PBRT).
INSERT INTO PrParaObj VALUES (1, 2, 1, 0, 'PANS', 'ANS purchase cost', -56, -2, -62, 1, -1),
	(5, 2, 1, 0, 'PBRT', 'Brent price', 60, 5, 75, 1, -1),
	(5, 2, 2, 1, 'CCD1', 'Crude unit maximum', 90, 10, 110, 3, 1);
INSERT INTO PrParaResult VALUES (1, 2, 1, -56, 48.2, 0), (1, 2, 1, -58, 45.1, 0), (1, 2, 1, -60, 40.7, 0), (1, 2, 1, -62, 33.9, 0),
	(5, 2, 1, 60, 72.4, 0), (5, 2, 1, 65, 66.8, 0), (5, 2, 1, 70, 58.3, 0), (5, 2, 1, 75, 47.5, 0),
	(5, 2, 2, 90, 88.1, 60), (5, 2, 2, 100, 96.4, 60), (5, 2, 2, 110, 103.2, 60),
	(5, 2, 2, 90, 84.7, 75), (5, 2, 2, 100, 91.5, 75), (5, 2, 2, 110, 97.0, 75);
INSERT INTO PrDisplayResult VALUES
	(1, 2, 1, 1, -56, 402.1, 1.00, -1, 0), (1, 2, 1, 1, -58, 396.4, 0.95, -1, 0), (1, 2, 1, 1, -60, 391.9, 0.81, -1, 0),
	(1, 2, 1, 1, -62, 388.5, 0.62, -1, 0), (1, 2, 2, 1, -56, 64.3, 2.10, -1, 0), (1, 2, 2, 1, -58, 62.8, 2.25, -1, 0),
	(1, 2, 2, 1, -60, 60.1, 2.41, -1, 0), (1, 2, 2, 1, -62, 57.6, 2.60, -1, 0),
	(5, 2, 1, 1, 60, 448.2, 0.72, -1, 0), (5, 2, 1, 1, 65, 437.9, 0.67, -1, 0), (5, 2, 1, 1, 70, 430.4, 0.58, -1, 0),
	(5, 2, 1, 1, 75, 424.7, 0.48, -1, 0), (5, 2, 2, 1, 60, 70.5, 1.80, -1, 0), (5, 2, 2, 1, 65, 68.9, 1.92, -1, 0),
	(5, 2, 2, 1, 70, 66.2, 2.05, -1, 0), (5, 2, 2, 1, 75, 63.0, 2.31, -1, 0),
	(5, 2, 1, 2, 90, 421.6, 3.10, 1, 60), (5, 2, 1, 2, 100, 433.8, 2.40, 1, 60), (5, 2, 1, 2, 110, 442.5, 1.20, 1, 60),
	(5, 2, 1, 2, 90, 409.3, 2.90, 1, 75), (5, 2, 1, 2, 100, 419.7, 2.20, 1, 75), (5, 2, 1, 2, 110, 426.0, 0.90, 1, 75),
	(5, 2, 2, 2, 90, 61.4, 0.35, 1, 60), (5, 2, 2, 2, 100, 66.0, 0.41, 1, 60), (5, 2, 2, 2, 110, 70.2, 0.44, 1, 60),
	(5, 2, 2, 2, 90, 59.8, 0.30, 1, 75), (5, 2, 2, 2, 100, 63.9, 0.37, 1, 75), (5, 2, 2, 2, 110, 67.5, 0.40, 1, 75);

-- Shortcut distillation: one unit with four cuts. Temperature qualities are % off points.
INSERT INTO PrScdTempType VALUES (1, 'TBP'), (2, 'D86');
INSERT INTO PrScd VALUES (5, 3, 'Crude unit calibration', 'Shortcut distillation', 'GULF', 1);
INSERT INTO PrScdUnit VALUES (5, 3, 1, 'CD1', 'Crude distillation unit 1', 1);
INSERT INTO PrScdCut VALUES (5, 3, 1, 1, 'LSR', 'Light straight run', 1.20, 0.85, 180.0, 1),
	(5, 3, 1, 2, 'NAP', 'Naphtha', 1.05, 1.10, 330.0, 2), (5, 3, 1, 3, 'KER', 'Kerosene', 0.95, 1.25, 480.0, 3),
	(5, 3, 1, 4, 'DSL', 'Diesel', 1.15, 0.90, 650.0, 4);
INSERT INTO PrScdQuality VALUES (5, 3, 1, 'SITOP', 'Top separation index', 0, NULL, 1, 1, NULL),
	(5, 3, 2, 'SIBTM', 'Bottom separation index', 0, NULL, 1, 2, NULL),
	(5, 3, 3, 'ECPINT', 'Cut point interval', 0, NULL, 0, 3, NULL), (5, 3, 4, 'ECP', 'Effective cut point', 0, NULL, 0, 4, NULL),
	(5, 3, 5, 'SPG', 'Specific gravity', 0, NULL, 0, 5, 0.002), (5, 3, 6, 'SUL', 'Sulfur, wt%', 0, NULL, 0, 6, 0.05),
	(5, 3, 7, 'T10', '10% off', 1, 10, 0, 7, 5.0), (5, 3, 8, 'T50', '50% off', 1, 50, 0, 8, 4.0),
	(5, 3, 9, 'T90', '90% off', 1, 90, 0, 9, 6.0);
INSERT INTO PrScdCutQuality VALUES
	(5, 3, 1, 1, 5, 0.660, 0.661), (5, 3, 1, 1, 6, 0.010, 0.012), (5, 3, 1, 1, 7, 95, 97), (5, 3, 1, 1, 8, 140, 138), (5, 3, 1, 1, 9, 185, 191),
	(5, 3, 1, 2, 5, 0.745, 0.751), (5, 3, 1, 2, 6, 0.030, 0.028), (5, 3, 1, 2, 7, 215, 212), (5, 3, 1, 2, 8, 265, 268), (5, 3, 1, 2, 9, 320, 317),
	(5, 3, 1, 3, 5, 0.805, 0.804), (5, 3, 1, 3, 6, 0.120, 0.135), (5, 3, 1, 3, 7, 365, 362), (5, 3, 1, 3, 8, 420, 426), (5, 3, 1, 3, 9, 470, 468),
	(5, 3, 1, 4, 5, 0.852, 0.855), (5, 3, 1, 4, 6, 0.650, 0.640), (5, 3, 1, 4, 7, 520, 523), (5, 3, 1, 4, 8, 590, 588), (5, 3, 1, 4, 9, 655, 661);
-- Cut controls for SITOP (1), SIBTM (2), ECPINT (3) and ECP (4): at lower, upper or fixed limit, or between.
INSERT INTO PrScdCutControl VALUES
	(5, 3, 1, 1, 1, 1.25, 0.5, 1.25), (5, 3, 1, 1, 2, 0.80, 0.80, 2.0), (5, 3, 1, 1, 3, 185.0, 185.0, 185.0), (5, 3, 1, 1, 4, 182.5, 150.0, 220.0),
	(5, 3, 1, 2, 1, 1.10, 0.5, 2.0), (5, 3, 1, 2, 2, 1.05, NULL, NULL), (5, 3, 1, 2, 3, 335.0, 300.0, 335.0), (5, 3, 1, 2, 4, 331.0, NULL, 400.0),
	(5, 3, 1, 3, 1, 0.50, 0.5, 2.0), (5, 3, 1, 3, 2, 1.30, 0.5, 2.0), (5, 3, 1, 3, 3, 475.0, 440.0, 520.0), (5, 3, 1, 3, 4, 478.2, 478.2, 478.2),
	(5, 3, 1, 4, 1, 1.18, 0.5, 2.0), (5, 3, 1, 4, 2, 2.00, 0.5, 2.0), (5, 3, 1, 4, 3, 640.0, 640.0, 700.0), (5, 3, 1, 4, 4, 655.4, 600.0, NULL);
INSERT INTO PrScdCutTbp VALUES
	(5, 3, 1, 1, 1, 60, 0.004), (5, 3, 1, 1, 2, 100, 0.018), (5, 3, 1, 1, 3, 140, 0.026), (5, 3, 1, 1, 4, 200, 0.006),
	(5, 3, 1, 2, 5, 180, 0.005), (5, 3, 1, 2, 6, 250, 0.021), (5, 3, 1, 2, 7, 310, 0.024), (5, 3, 1, 2, 8, 370, 0.004),
	(5, 3, 1, 3, 9, 330, 0.006), (5, 3, 1, 3, 10, 400, 0.019), (5, 3, 1, 3, 11, 460, 0.017), (5, 3, 1, 3, 12, 520, 0.003),
	(5, 3, 1, 4, 13, 470, 0.004), (5, 3, 1, 4, 14, 560, 0.015), (5, 3, 1, 4, 15, 640, 0.012), (5, 3, 1, 4, 16, 720, 0.002);
INSERT INTO PrScdUnitTbp VALUES (5, 3, 1, 1, 0, 0.02, 0.015), (5, 3, 1, 2, 100, 0.08, 0.075), (5, 3, 1, 3, 200, 0.18, 0.17),
	(5, 3, 1, 4, 300, 0.30, 0.29), (5, 3, 1, 5, 400, 0.42, 0.43), (5, 3, 1, 6, 500, 0.55, 0.56), (5, 3, 1, 7, 650, 0.70, 0.69),
	(5, 3, 1, 8, 800, 0.82, 0.83), (5, 3, 1, 9, 1000, 0.92, 0.91), (5, 3, 1, 10, 1300, 0.99, 0.98);
INSERT INTO PrScdCharge VALUES (5, 3, 1, 1, 'ANS', 0.45, 0.452, 0.01), (5, 3, 1, 2, 'BRT', 0.30, 0.285, 0.01),
	(5, 3, 1, 3, 'ARL', 0.25, 0.29, 0.01);

-- Planning results: models 1 and 2 and depot 3 are the nodes; two periods per case.
INSERT INTO PrCase SELECT SolutionID, CaseID, CaseDescription FROM PrSolutionAnalysis
	UNION SELECT SolutionID, CaseID, CaseDescription FROM PrScd;
INSERT INTO PrModel SELECT SolutionID, 1, 'REFINERY_A' FROM PrSolution UNION ALL SELECT SolutionID, 2, 'REFINERY_B' FROM PrSolution;
INSERT INTO PrDepot SELECT SolutionID, 3, 'Coastal depot' FROM PrSolution;
INSERT INTO PrPeriod SELECT SolutionID, CaseID, 1, 'January' FROM PrCase UNION ALL SELECT SolutionID, CaseID, 2, 'February' FROM PrCase;
INSERT INTO PrStream VALUES (5, 1, 1, 1, 'ANS', 'Alaska North Slope', 1, 6.29), (5, 1, 1, 2, 'BRT', 'Brent', 2, 6.29),
	(5, 1, 1, 3, 'URG', 'Unleaded regular', 3, 8.40), (5, 1, 1, 4, 'DSL', 'Diesel', 4, 7.45),
	(5, 1, 1, 5, 'LSR', 'Light straight run', 5, 8.90), (5, 1, 1, 6, 'RFT', 'Reformate', 6, 7.90),
	(5, 1, 1, 9, 'KER', 'Kerosene', 7, 7.75), (5, 1, 1, 10, 'LGO', 'Light gas oil', 8, 7.30),
	(5, 1, 2, 1, 'ANS', 'Alaska North Slope', 1, 6.29), (5, 1, 2, 7, 'ARL', 'Arab Light', 2, 6.35),
	(5, 1, 2, 3, 'URG', 'Unleaded regular', 3, 8.40), (5, 1, 2, 8, 'JET', 'Jet fuel', 4, 7.80),
	(5, 1, 2, 5, 'LSR', 'Light straight run', 5, 8.90), (5, 1, 2, 6, 'RFT', 'Reformate', 6, 7.90),
	(5, 1, 2, 9, 'KER', 'Kerosene', 7, 7.75),
	(5, 1, 3, 3, 'URG', 'Unleaded regular', 1, 8.40), (5, 1, 3, 4, 'DSL', 'Diesel', 2, 7.45), (5, 1, 3, 8, 'JET', 'Jet fuel', 3, 7.80);
INSERT INTO PrPurchase VALUES (5, 1, 1, 1, 1, 120.5, 0, 150), (5, 1, 2, 1, 1, 98.2, 0, 150), (5, 1, 1, 1, 2, 80.4, 20, 120),
	(5, 1, 2, 1, 2, 105.7, 20, 120), (5, 1, 1, 2, 1, 60.3, 0, 90), (5, 1, 2, 2, 1, 72.9, 0, 90), (5, 1, 1, 2, 7, 90.1, 30, 110),
	(5, 1, 2, 2, 7, 84.6, 30, 110), (5, 1, 1, 3, 3, 25.0, 0, 40), (5, 1, 2, 3, 3, 31.4, 0, 40);
INSERT INTO PrSale VALUES (5, 1, 1, 1, 3, 1, 70.2, 40, 90), (5, 1, 2, 1, 3, 1, 66.8, 40, 90), (5, 1, 1, 1, 4, 1, 55.1, 30, 70),
	(5, 1, 2, 1, 4, 1, 58.9, 30, 70), (5, 1, 1, 2, 3, 1, 45.6, 20, 60), (5, 1, 2, 2, 3, 1, 49.3, 20, 60),
	(5, 1, 1, 2, 8, 1, 38.0, 10, 50), (5, 1, 2, 2, 8, 1, 41.2, 10, 50), (5, 1, 1, 3, 4, 2, 20.4, 0, 30),
	(5, 1, 2, 3, 4, 2, 22.8, 0, 30), (5, 1, 1, 3, 8, 2, 12.5, 0, 20), (5, 1, 2, 3, 8, 2, 14.1, 0, 20);
INSERT INTO PrInventory VALUES (5, 1, 1, 1, 1, 50, 42, 45, 10, 80), (5, 1, 2, 1, 1, 42, 55, 45, 10, 80),
	(5, 1, 1, 1, 3, 20, 24, 22, 5, 40), (5, 1, 2, 1, 3, 24, 19, 22, 5, 40), (5, 1, 1, 2, 3, 15, 18, 16, 5, 30),
	(5, 1, 2, 2, 3, 18, 14, 16, 5, 30), (5, 1, 1, 3, 4, 30, 26, 28, 10, 50), (5, 1, 2, 3, 4, 26, 33, 28, 10, 50),
	(5, 1, 1, 3, 8, 12, 15, 14, 4, 25), (5, 1, 2, 3, 8, 15, 11, 14, 4, 25);
INSERT INTO PrCapacity VALUES (5, 1, 1, 1, 'CCD1', 'Crude distillation', 1, 185.0, 100, 200),
	(5, 1, 1, 1, 'CCD1', 'Crude distillation', 2, 176.4, 100, 200), (5, 1, 1, 2, 'CRF1', 'Reformer', 1, 32.5, 10, 40),
	(5, 1, 1, 2, 'CRF1', 'Reformer', 2, 35.8, 10, 40), (5, 1, 2, 3, 'CCD2', 'Crude distillation', 1, 142.0, 80, 160),
	(5, 1, 2, 3, 'CCD2', 'Crude distillation', 2, 150.3, 80, 160), (5, 1, 2, 4, 'CFC2', 'Cat cracker', 1, 48.7, 20, 60),
	(5, 1, 2, 4, 'CFC2', 'Cat cracker', 2, 44.1, 20, 60);
-- Blends are product streams of their node (URG 3, DSL 4, JET 8); components are streams too.
INSERT INTO PrBlendRecipe VALUES (5, 1, 1, 3, 5, 1, 30.5, 22.4), (5, 1, 1, 3, 5, 2, 28.1, 20.6), (5, 1, 1, 3, 6, 1, 39.7, 31.9),
	(5, 1, 1, 3, 6, 2, 38.7, 31.1), (5, 1, 1, 4, 9, 1, 21.3, 16.8), (5, 1, 1, 4, 9, 2, 24.0, 18.9),
	(5, 1, 1, 4, 10, 1, 33.8, 28.2), (5, 1, 1, 4, 10, 2, 34.9, 29.1), (5, 1, 2, 3, 5, 1, 18.2, 13.4),
	(5, 1, 2, 3, 5, 2, 20.5, 15.1), (5, 1, 2, 3, 6, 1, 27.4, 22.0), (5, 1, 2, 3, 6, 2, 28.8, 23.1),
	(5, 1, 2, 8, 9, 1, 38.0, 30.2), (5, 1, 2, 8, 9, 2, 41.2, 32.7);
-- Copies for every other case, scaled by solution and case.
INSERT INTO PrStream SELECT c.SolutionID, c.CaseID, s.NodeID, s.StreamID, s.ReportTag, s.Description, s.ReportOrder, s.LiquidConversion
	FROM PrStream s, PrCase c WHERE s.SolutionID=5 AND s.CaseID=1 AND NOT (c.SolutionID=5 AND c.CaseID=1);
INSERT INTO PrPurchase SELECT c.SolutionID, c.CaseID, p.PeriodID, p.NodeID, p.StreamID,
	ROUND(p.Activity*(0.6+0.08*c.SolutionID+0.05*c.CaseID), 2), p.MinValue, p.MaxValue
	FROM PrPurchase p, PrCase c WHERE p.SolutionID=5 AND p.CaseID=1 AND NOT (c.SolutionID=5 AND c.CaseID=1);
INSERT INTO PrSale SELECT c.SolutionID, c.CaseID, p.PeriodID, p.NodeID, p.StreamID, p.MarketID,
	ROUND(p.Activity*(0.6+0.08*c.SolutionID+0.05*c.CaseID), 2), p.MinValue, p.MaxValue
	FROM PrSale p, PrCase c WHERE p.SolutionID=5 AND p.CaseID=1 AND NOT (c.SolutionID=5 AND c.CaseID=1);
INSERT INTO PrInventory SELECT c.SolutionID, c.CaseID, p.PeriodID, p.NodeID, p.StreamID,
	ROUND(p.Opening*(0.6+0.08*c.SolutionID+0.05*c.CaseID), 2), ROUND(p.Closing*(0.6+0.08*c.SolutionID+0.05*c.CaseID), 2),
	p.Target, p.MinValue, p.MaxValue
	FROM PrInventory p, PrCase c WHERE p.SolutionID=5 AND p.CaseID=1 AND NOT (c.SolutionID=5 AND c.CaseID=1);
INSERT INTO PrCapacity SELECT c.SolutionID, c.CaseID, p.ModelID, p.CapacityID, p.Tag, p.Description, p.PeriodID,
	ROUND(p.Activity*(0.6+0.08*c.SolutionID+0.05*c.CaseID), 2), p.MinValue, p.MaxValue
	FROM PrCapacity p, PrCase c WHERE p.SolutionID=5 AND p.CaseID=1 AND NOT (c.SolutionID=5 AND c.CaseID=1);
INSERT INTO PrBlendRecipe SELECT c.SolutionID, c.CaseID, p.NodeID, p.BlendID, p.StreamID, p.PeriodID,
	ROUND(p.VolActivity*(0.6+0.08*c.SolutionID+0.05*c.CaseID), 2), ROUND(p.WgtActivity*(0.6+0.08*c.SolutionID+0.05*c.CaseID), 2)
	FROM PrBlendRecipe p, PrCase c WHERE p.SolutionID=5 AND p.CaseID=1 AND NOT (c.SolutionID=5 AND c.CaseID=1);
-- A blend's volume row holds the blended product's stream, which is the blend id.
INSERT INTO PrBlendVolume SELECT SolutionID, CaseID, NodeID, BlendID, PeriodID, SUM(VolActivity), SUM(WgtActivity)
	FROM PrBlendRecipe GROUP BY SolutionID, CaseID, NodeID, BlendID, PeriodID;
