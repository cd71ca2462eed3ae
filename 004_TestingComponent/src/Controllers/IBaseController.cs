using System.Windows.Controls;
using System.Windows.Input;
using CommunicationsClasses.Contracts;
using TestingComponent.Classes;

namespace TestingComponent.Controllers
{
   /// <summary>
   /// Базовый контроллер.
   /// </summary>
   public interface IBaseController
   {
      /// <summary>
      /// Представление.
      /// </summary>
      Control View { get; set; }

      /// <summary>
      /// Признак того, что контроллер активен (в данный момент активен на экране).
      /// </summary>
      bool IsActive { get; }

      /// <summary>
      /// Инициализация контроллера.
      /// </summary>
      /// <param name="source">Базовый контроллер.</param>
      void InitController(BaseController source);

      /// <summary>
      /// Выполнить загрузку контроллера.
      /// </summary>
      void Load();

      /// <summary>
      /// Выполнить освобождение ресурсов контроллера.
      /// </summary>
      void Unload();

      /// <summary>
      /// Вызывается когда контроллер стал активным (виден пользователю).
      /// </summary>
      void Loaded();

      /// <summary>
      /// Выполнить освобождение ресурсов контроллера.
      /// </summary>
      void ReleaseController();

      /// <summary>
      /// Выполнить обработку события нажатия клавиши.
      /// </summary>
      /// <param name="e">Событие нажатия клавиши.</param>
      void OnKeyPressed(KeyEventArgs e);

      /// <summary>
      /// Обновить состояние студента.
      /// </summary>
      /// <param name="state">Состояние студента.</param>
      void OnUpdateTestState(StudentTestState state);

      /// <summary>
      /// Переключиться на указанное состояние.
      /// </summary>
      /// <param name="state">Состояние.</param>
      /// <param name="args">Аргументы.</param>
      void OnSwitchToState(MainFormStates state, object args);

      /// <summary>
      /// Остановить процесс тестирования.
      /// </summary>
      void OnStopPractice();
   }
}
