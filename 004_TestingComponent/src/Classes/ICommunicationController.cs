using System;
using System.Collections.Generic;
using System.IO;
using CommunicationsClasses.Contracts;
using TestingComponent.Controllers;

namespace TestingComponent.Classes
{
   /// <summary>
   /// Интерфейс контроллера для связи с удаленными серверными сервисами.
   /// </summary>
   public interface ICommunicationController
   {
      /// <summary>
      /// Connected and every member below are plain synchronous calls with no callback or task.
      /// Each one therefore blocks the calling thread until it returns, and a call made on the WPF
      /// UI thread freezes the screen for that long. That includes the server requests for
      /// questions, images, themes, tickets, progress, history and layout, so slow or lost links
      /// are felt directly by the student.
      /// </summary>
      bool Connected { get; }
      /// <summary>
      /// The event is a plain EventHandler, so its arguments carry no connection state. A handler
      /// has to read Connected itself to learn the new value. Subscribers added here should be
      /// removed when their owner goes away, otherwise this object keeps them alive. A handler that
      /// throws also stops the handlers after it, because multicast delegates run in order.
      /// </summary>
      event EventHandler NetworkConnectionChanged;

      /// <summary>
      /// Инициализация контроллера состояния.
      /// </summary>
      /// <param name="updater">Контроллер состояния.</param>
      void InitStateUpdater(IStateUpdater updater);

      /// <summary>
      /// Освобождение ресурсов.
      /// </summary>
      void Unload();

      /// <summary>
      /// Получить вопрос с сервера.
      /// </summary>
      /// <param name="ticketIndex">Индекс билета.</param>
      /// <param name="questionIndex">Индекс вопроса.</param>
      /// <returns>Контейнер состояния студента с вопросом.</returns>
      StudentTestState GetQuestionForStudent(int ticketIndex, int questionIndex);

      /// <summary>
      /// Изменить состояние ответа студента и вопроса с сервера.
      /// </summary>
      /// <param name="ac">Ответ.</param>
      void SetAnswer(AnswerComm ac);

      /// <summary>
      /// Получить дополнительную информацию (подсказку) о вопросе.
      /// </summary>
      /// <param name="id">Идентификатор вопроса.</param>
      AnsweredQuestionDescriptionComm GetQuestionFromServer(int id);

      /// <summary>
      /// Получить поток данных с содержимым файла с сервера.
      /// </summary>
      /// <param name="name">Имя ресурса.</param>
      /// <returns>Поток данных.</returns>
      Stream GetImageStreamByName(string name);

      /// <summary>
      /// Создать новый билет с сервера.
      /// </summary>
      /// <param name="ticketIndex">Индекс билета.</param>
      void StartNewTicket(int ticketIndex);

      /// <summary>
      /// Запустить тренинг по тематике.
      /// </summary>
      /// <param name="theme">Тематика.</param>
      void StartTestPractice(TestingTypeComm theme);

      /// <summary>
      /// Сбросить статистику по категории или главе
      /// </summary>
      /// <param name="category">Категория</param>
      /// <param name="chapterId">Id главы</param>
      /// <param name="resetAll">Сбросить статистику по всему пособию</param>
      void ResetTestStatistic(int category, int? chapterId, bool resetAll = false);

      /// <summary>
      /// Получить тематику из сети.
      /// </summary>
      /// <returns>Тематика.</returns>
      List<TestingTypeComm> GetThemesForStudents();

      /// <summary>
      /// Получить список тематик из сети.
      /// </summary>
      /// <returns>Тематика.</returns>
      List<TestingTypeComm> GetMenuItemsForStudents();

      /// <summary>
      /// Получить список предметов из сети.
      /// </summary>
      /// <returns>Список предметов.</returns>
      List<SubjectComm> GetSubjects();

      /// <summary>
      /// Получить список билетов из сети.
      /// </summary>
      /// <returns>Список билетов.</returns>
      List<CatTicketComm> GetTickets();

      /// <summary>
      /// Остановить тренинг по тематике.
      /// </summary>
      void StopTestPractice();

      /// <summary>
      /// Принудительно обновить состояние.
      /// </summary>
      void UpdateState();

      /// <summary>
      /// Получить список дочерних тем по идентификатору родительской темы из сети.
      /// </summary>
      /// <returns>Список тем.</returns>
      List<TestingTypeComm> GetChildrenThemesForTheme(int themeId);

      /// <summary>
      /// Получить информацию о статистике прохождения тестирования.
      /// </summary>
      /// <returns>Информация о статистике прохождения тестирования.</returns>
      StudentProgressInfoComm GetStudentProgress();

      /// <summary>
      /// Получить информацию по истории прохождения тестирования.
      /// </summary>
      /// <returns>Объект истории прохождения тестирования.</returns>
      StudentHistoryComm GetStudentHistory();

      /// <summary>
      /// Получить информацию о последней раскладке пользователя.
      /// </summary>
      /// <returns>Информация о раскладке (представлении) пользователя.</returns>
      UserLayout LoadLayout();

      /// <summary>
      /// Сохранить на сервере информацию о текущей раскладке пользователя.
      /// </summary>
      /// <param name="layout">Информация о раскладке (представлении) пользователя.</param>
      void SaveLayout(UserLayout layout);

      /// <summary>
      /// Получить информацию о доступных каталогах пользователя.
      /// </summary>
      /// <returns>Объект содержащий доступные каталоги.</returns>
      Directories GetDirectories();
   }
}
