using CommunicationsClasses.Contracts;

namespace TestingComponent.Controllers
{
   /// <summary>
   /// Обработчик изменения состояния студента.
   /// </summary>
   public interface IStateUpdater
   {
      /// <summary>
      /// Вызывается при изменении состояния студента.
      /// </summary>
      /// <param name="state">Новое состояние.</param>
      /// <param name="controller">Контроллер, который вызвал событие.</param>
      void RaiseUpdateTestState(StudentTestState state, ControllerType controller);
   }
}
