namespace TestingComponent.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TestingComponent.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ShowResultsController_Load_None_of_StudentTestingInformation_has_passed_tests {
            get { return ResourceManager.GetString("ShowResultsController_Load_None_of_StudentTestingInformation_has_passed_tests", resourceCulture); }
        }

        internal static string ShowResultsController_Load_Lerning_is__not__finished_for_chapter__TheAreResultsAreNotAwailable {
            get { return ResourceManager.GetString("ShowResultsController_Load_Lerning_is__not__finished_for_chapter__TheAreResultsAreNotAwailable", resourceCulture); }
        }

        internal static string ShowResultsController_Load_ChaperLearnCongratulations {
            get { return ResourceManager.GetString("ShowResultsController_Load_ChaperLearnCongratulations", resourceCulture); }
        }

        internal static string ShowResultsController_Load_Your_are_answered_on__0__questions {
            get { return ResourceManager.GetString("ShowResultsController_Load_Your_are_answered_on__0__questions", resourceCulture); }
        }

        internal static string ShowResultsController_Load_Your_are_answered_on__0__questions_rigth {
            get { return ResourceManager.GetString("ShowResultsController_Load_Your_are_answered_on__0__questions_rigth", resourceCulture); }
        }

        internal static string ShowResultsController_Load_You_are_passed_the_test_rigth {
            get { return ResourceManager.GetString("ShowResultsController_Load_You_are_passed_the_test_rigth", resourceCulture); }
        }

        internal static string ShowResultsController_Load_You_are_not_passed_the_test {
            get { return ResourceManager.GetString("ShowResultsController_Load_You_are_not_passed_the_test", resourceCulture); }
        }

        internal static string ShowResultsController_Load_Your_mark {
            get { return ResourceManager.GetString("ShowResultsController_Load_Your_mark", resourceCulture); }
        }

        internal static string ShowResultsController_Load_Time_is_up {
            get { return ResourceManager.GetString("ShowResultsController_Load_Time_is_up", resourceCulture); }
        }

        internal static string ShowResultsController_Load_Start_repeat_test_of_rigth_answered_questions {
            get { return ResourceManager.GetString("ShowResultsController_Load_Start_repeat_test_of_rigth_answered_questions", resourceCulture); }
        }

        internal static string ShowResultsController_startTestingThisTheme__Attempt___0_ {
            get { return ResourceManager.GetString("ShowResultsController_startTestingThisTheme__Attempt___0_", resourceCulture); }
        }

        internal static string ShowResultsController_ResetStatisticCommandImp_Reset_statistic {
            get { return ResourceManager.GetString("ShowResultsController_ResetStatisticCommandImp_Reset_statistic", resourceCulture); }
        }

        internal static string ShowResultsController_Load_To_view_the_results_press_F1 {
            get { return ResourceManager.GetString("ShowResultsController_Load_To_view_the_results_press_F1", resourceCulture); }
        }

        internal static string ShowResultsController_Load_Global_Text_Sush {
            get { return ResourceManager.GetString("ShowResultsController_Load_Global_Text_Sush", resourceCulture); }
        }

        internal static string ContactTeacher {
            get { return ResourceManager.GetString("ContactTeacher", resourceCulture); }
        }

        internal static string ErrorInGetController {
            get { return ResourceManager.GetString("ErrorInGetController", resourceCulture); }
        }

        internal static string StateNotDefined {
            get { return ResourceManager.GetString("StateNotDefined", resourceCulture); }
        }

        internal static string ChooseTicketN {
            get { return ResourceManager.GetString("ChooseTicketN", resourceCulture); }
        }

        internal static string WindowsRemoteDesktopTherory {
            get { return ResourceManager.GetString("WindowsRemoteDesktopTherory", resourceCulture); }
        }

        internal static string ChooseThemeForTraining {
            get { return ResourceManager.GetString("ChooseThemeForTraining", resourceCulture); }
        }
    }
}
