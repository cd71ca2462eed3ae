namespace TestingComponent.Classes
{
   /// <summary>
   /// Состояния основной формы.
   /// </summary>
   public enum MainFormStates
   {
      /// <summary>
      /// Members get implicit values in declaration order, so Unknown is 0 and is the default of an
      /// unassigned field. Inserting or reordering members renumbers the ones after them, which
      /// breaks any stored or transmitted integer value.
      /// </summary>
      Unknown, // Неизвестное состояние.
      ServerIsUnavailable, // Сервер недоступен.
      StartNewTicket, // Запустить новый билет.
      Testing, // Идет тестирование.
      InitializingPractice, // Инициализируется процесс тренинга.
      FinishedAndPassed, // Завершение процесса тестирования со сдачей экзамена (экзамен сдан).
      FinishedAndUnpassed, // Завершение процесса тестирования без сдачи экзамена (экзамен не сдан).
      LookingThroughResults, // Просмотр результатов.
      ComputerIsFree, // Комьютер освободился.
      FinishedForcibly, // Принудительное завершение тестирования.
      Synopsis, // Представление.
      StartStopPractice, // Старт/Стоп тренинга.
      ThemeTrainingDetails // Детали темы.
   }
}
