-- Questions database: the tables QuestionCache, ThemeCatalog, CatTicketReader and TicketStateMapper read.
CREATE TABLE Category (id INTEGER PRIMARY KEY, Name TEXT, Description TEXT, ConspectPath TEXT, PddPath TEXT);
CREATE TABLE Subject (id INTEGER PRIMARY KEY, Name TEXT, Tag TEXT, SortOrder INTEGER);
CREATE TABLE SubjectTheme (SubjectId INTEGER, ThemeId INTEGER, SortOrder INTEGER);
CREATE TABLE SubjectCategory (SubjectId INTEGER, Category INTEGER);
CREATE TABLE Question (id INTEGER PRIMARY KEY, text TEXT, fileName TEXT, groupId INTEGER, Comment TEXT, Category INTEGER);
CREATE TABLE Answer (id INTEGER PRIMARY KEY, QuestionId INTEGER, Text TEXT, SortOrder INTEGER, IsTrue INTEGER);
CREATE TABLE QuestionOrder (Category INTEGER, GroupId INTEGER, QuestionId INTEGER, Position INTEGER);
CREATE TABLE PddItem (QuestionId INTEGER, Number TEXT, UrlName TEXT, IsBasic INTEGER, ItemSortOrder TEXT);
CREATE TABLE TestingType (id INTEGER PRIMARY KEY, themeName TEXT, themeTag TEXT, shortName TEXT, isTheme INTEGER, isChapter INTEGER,
  forStudent INTEGER, containOnlyChapters INTEGER, containOnlyThemes INTEGER, isComplex INTEGER, isExam INTEGER, ticketsCount INTEGER,
  maxErrorCount INTEGER, maxErrorPerTicketCount INTEGER, questionsPerTicketCount INTEGER, testDuration INTEGER, asOneTicket INTEGER,
  continueOnError INTEGER, Level INTEGER, SortOrder INTEGER, IsTraining INTEGER, IgnoreQuestionGroups INTEGER, LessonType INTEGER,
  UnderlyingId INTEGER, Source INTEGER, ParentId INTEGER);
CREATE TABLE TestingTypeCategory (TestingTypeId INTEGER, Category INTEGER, QuestionCount INTEGER, QuestionGroupsCount INTEGER);
CREATE TABLE ExternalTheme (TestingTypeId INTEGER, ThemeId INTEGER, position INTEGER, ownedTicket INTEGER);
CREATE TABLE ThemeQuestion (ThemeId INTEGER, Source TEXT, Category INTEGER, QuestionId INTEGER);
CREATE TABLE CatTicket (CatTicketId INTEGER, Number INTEGER, Category INTEGER, ThemeId INTEGER, TicketType INTEGER);
CREATE TABLE CatTicketQuestion (CatTicketId INTEGER, Number INTEGER, Position INTEGER, QuestionId INTEGER);
