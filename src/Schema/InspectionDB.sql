-- The inspection database: the tables and columns the library reads and writes.
-- Merge_GUID, the work-order columns, the Media_Path additions and Merge_Updates are added by
-- MergeSharedMethods.AddSyncFields.

CREATE TABLE ML (ML_ID INT PRIMARY KEY IDENTITY, ML_Name varchar(50), US_MH varchar(50), DS_MH varchar(50), Street varchar(100));
CREATE TABLE MLI (MLI_ID INT PRIMARY KEY IDENTITY, ML_ID int, Inspection_Date datetime, Reason_of_Inspection varchar(50), Inspected_Length float);
CREATE TABLE MLO (MLO_ID INT PRIMARY KEY IDENTITY, MLI_ID int, Distance float, Digital_Time varchar(20), Status varchar(20), Code varchar(20), Observation_Text varchar(255), Value_1st_Dimension float, Value_2nd_Dimension float, Value_Percent float, Joint bit, Clock_From int, Clock_To int, Grade int, Remarks varchar(255), Continuous varchar(10));

CREATE TABLE MH (MH_ID INT PRIMARY KEY IDENTITY, MH_Name varchar(50), Street varchar(100));
CREATE TABLE MHI (MHI_ID INT PRIMARY KEY IDENTITY, MH_ID int, Inspection_Date datetime, Reason_of_Inspection varchar(50));
CREATE TABLE MHO (MHO_ID INT PRIMARY KEY IDENTITY, MHI_ID int, Distance float, Digital_Time varchar(20), Status varchar(20), Code varchar(20), Observation_Text varchar(255), Value_1st_Dimension float, Value_2nd_Dimension float, Value_Percent float, Joint bit, Clock_From int, Clock_To int, Grade int, Remarks varchar(255), Continuous varchar(10), Pipe_Number int, Clock_Position int, Direction varchar(20), Material varchar(50), Pipe_Height float, Rim_To_Invert float, Pipe_Shape varchar(50), Pipe_Seal_Condition varchar(50), Pipe_Special_Condition varchar(50), Remark varchar(255), Connection_Name varchar(50));
CREATE TABLE MHC (Asset_Name varchar(50));

CREATE TABLE L (L_ID INT PRIMARY KEY IDENTITY, L_Name varchar(50), ML_Name varchar(50), Upstream_MH varchar(50), Downstream_MH varchar(50), Street varchar(100));
CREATE TABLE LI (LI_ID INT PRIMARY KEY IDENTITY, L_ID int, Inspection_Date datetime, Reason_of_Inspection varchar(50), Inspected_Length float);
CREATE TABLE LO (LO_ID INT PRIMARY KEY IDENTITY, LI_ID int, Distance float, Digital_Time varchar(20), Status varchar(20), Code varchar(20), Observation_Text varchar(255), Value_1st_Dimension float, Value_2nd_Dimension float, Value_Percent float, Joint bit, Clock_From int, Clock_To int, Grade int, Remarks varchar(255), Continuous varchar(10));

CREATE TABLE Media_Path (Media_Path_ID INT PRIMARY KEY IDENTITY, Drive_Letter varchar(10), Folder_Path varchar(255));
CREATE TABLE Media (Media_ID INT PRIMARY KEY IDENTITY, Media_Path_ID int, File_Path varchar(255), File_Name varchar(255), File_Type varchar(20));
CREATE TABLE MLI_Media (MLI_ID int, Media_ID int);
CREATE TABLE MLO_Media (MLO_ID int, Media_ID int);
CREATE TABLE MHI_Media (MHI_ID int, Media_ID int);
CREATE TABLE MHO_Media (MHO_ID int, Media_ID int);
CREATE TABLE LI_Media (LI_ID int, Media_ID int);
CREATE TABLE LO_Media (LO_ID int, Media_ID int);

CREATE TABLE T_Field (T_Field_ID INT PRIMARY KEY IDENTITY, Mode_ID int, Table_Name varchar(50), Field_Name varchar(50), Field_Alias varchar(100), Order_Num int, Type_ID int, Length int, Alignment int, IsVisible bit, Advanced_Required bit, Allow_QuickFill bit, Custom_Required bit, Read_Only bit, Standard_Required bit, System_Entry bit, T_Field_Combo_Group_ID int);
CREATE TABLE T_Field_Combo_Group (T_Field_Combo_Group_ID INT PRIMARY KEY IDENTITY, ComboGroupName varchar(50), ComboCannotDelete bit, Allow_Custom_Edit bit);
CREATE TABLE T_Field_Combo_Code (T_Field_Combo_Code_ID INT PRIMARY KEY IDENTITY, Code varchar(20), Combo_Description varchar(100), T_Field_Combo_Group_ID int, OrderNum int, ComboAlias varchar(100));

CREATE TABLE Project_Info (Template_ID varchar(50));
