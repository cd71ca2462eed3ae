-- Results database (ExamResults.s3db). TicketStateMapper creates these tables when they are missing.
CREATE TABLE IF NOT EXISTS Student (id INTEGER PRIMARY KEY, name TEXT, firstName TEXT, secondName TEXT, groupID INTEGER);
CREATE TABLE IF NOT EXISTS [Group] (id INTEGER PRIMARY KEY, Name TEXT, Comment TEXT, Category INTEGER, IsHidden INTEGER);
CREATE TABLE IF NOT EXISTS Teacher (id INTEGER PRIMARY KEY, name TEXT, firstName TEXT, secondName TEXT, picturePath TEXT, userName TEXT, password TEXT);
CREATE TABLE IF NOT EXISTS TeacherGroup (TeacherId INTEGER, GroupId INTEGER);
CREATE TABLE IF NOT EXISTS Lesson (id INTEGER PRIMARY KEY, StudentId INTEGER, LessonType INTEGER, Name TEXT, Date DATETIME, ThemeId INTEGER, Mark INTEGER, IsPass INTEGER);
CREATE TABLE IF NOT EXISTS TicketResult (id INTEGER PRIMARY KEY, LessonId INTEGER, TicketNumber TEXT, State INTEGER, SpentTicks INTEGER, DefaultTicks INTEGER, StartTime DATETIME, EndTime DATETIME);
CREATE TABLE IF NOT EXISTS QuestionResult (TicketResultId INTEGER, QuestionIndex INTEGER, QuestionId INTEGER, GroupId INTEGER, State INTEGER, AnswerId INTEGER, CorrectAnswerId INTEGER);
CREATE TABLE IF NOT EXISTS QuestionAttempt (StudentId INTEGER, QuestionId INTEGER, QuestionGroupId INTEGER, Category INTEGER, LessonTypeId INTEGER, Date DATETIME, IsPassed INTEGER);
INSERT INTO [Group] (id, Name, Comment, Category, IsHidden) SELECT -5000, 'Practice', '', 0, 1 WHERE NOT EXISTS (SELECT 1 FROM [Group] WHERE id = -5000);
INSERT INTO Student (id, name, firstName, secondName, groupID) SELECT -1, '', '', '', -5000 WHERE NOT EXISTS (SELECT 1 FROM Student WHERE id = -1);
