using QuestionCaching;
using StudentTesting;
using TeacherGroups;
using XmlStorage;

namespace Communication {
    internal partial class StudentCommunicationController {
        GroupManager themeService;
        XmlDataStore layoutService;
        TestSession testService;
    }
}
