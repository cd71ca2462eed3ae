/*
 * Builds the student test menu for a WPF view: it lists the subjects of the current category, the
 * themes of the chosen subject, and the chapters or tickets of the chosen theme, and it builds a
 * test from what the user picks. Picks flow down a chain of handlers. Reload fills Subjects and
 * calls SubjectChanged, which fills Themes and raises selection of the first theme. ThemeChanged
 * then fills Chapters or Tickets for the active mode, and ChapterChanged or TicketChanged builds a
 * cloned TestingTypeComm, starting it only in stand-alone mode. Five mode flags exclude each other
 * through their setters, and TestMode maps them to the lesson type used both for launching tests
 * and for reading statistics.
 */
using CommunicationsClasses.Others;
using CustomWpfControls.Classes;
using CustomWpfControls.Html;
using CommunicationsClasses.Contracts;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Input;

using System.Linq;
using TestingComponent.Classes;
using TestingComponent.Models;

using System;
using System.Windows;

namespace TestingComponent.Controllers
{
  /// <summary>
  /// The view model keeps a cache of zachet and complex themes per category, which CategoryChanged
  /// clears. It also mirrors every menu command with a keyboard shortcut in OnKeyPressed.
  /// </summary>
  public class SubjectMenuViewModel : BaseControllerViewModel
  {
    #region Свойства
    /// <summary>темы для зачетов. Так как они не меняются лучше сохранить ы памяти</summary>
    List<ThemeWithStatistic> zachetThemes;
    /// <summary>темы для комплексного теста. Так как они не меняются лучше сохранить ы памяти</summary>
    List<ThemeWithStatistic> complexThemes;
    /// <summary>Переменная хранит режимы тестирования. Не хранится в локалсетинг, так как нужно, чтобы сбрасывалась при запуске</summary>
    TestingTypeComm internalExam;
    /// <summary>
    /// Reload sets this to the first repeat-exam menu item of the current category. It is null when
    /// the category has none, which also leaves IsRepeatExam false.
    /// </summary>
    TestingTypeComm repeatExam;
    /// <summary>
    /// Backing field for TicketCountVisible. It is true only after Zachety or the complex-test
    /// branch of ComplexTestMode, and ThemeChanged and SubjectChanged set it back to false.
    /// </summary>
    bool ticketCountVisible;
    /// <summary>
    /// These are the backing fields of the five mode flags. Their public setters keep at most one
    /// of them true, though all five can be false at the same time.
    /// </summary>
    bool isChapterMode;
    bool isTicketMode;
    bool isComplexTicketMode;
    bool isZachetMode;
    bool isComplexTestMode;
    private const string HomeExamComplex = "Внутренний экзамен";
    private const string RepeatExamComplex = "Повторный экзамен";
    #endregion

    #region Binded Properties
    //Все доступные предметы
    public SelectableModel<SubjectComm> Subjects { get; set; }
    //все параграфы выбранного предмета
    public SelectableModel<ThemeWithStatistic> Themes { get; set; }
    //все главы тестирования на выбранный параграф
    public SelectableModel<ThemeWithStatistic> Chapters { get; set; }
    //Все билеты для текущего предмета
    public SelectableModel<TicketInfo> Tickets { get; set; }
    //Все доступные категории
    public SelectableList<Category> AvailableCategories { get; private set; }
    //Все меню тестирования
    List<TestingTypeComm> allMenuItems { get { return CommunicationCtrl.GetMenuItemsForStudents(); }  }
    #endregion

    //Конструктор модели
    public SubjectMenuViewModel()
      : base()
    {
      // FinalExamCommand passes the command parameter on to ComplexTestMode, which compares it
      // with resource strings to decide which test to open.
      ShowAboutCommand = new RelayCommand(ShowAbout);
      GoToHelpCommand = new RelayCommand(GoToHelp);
      GoToSmartCommand = new RelayCommand(GoToSmart);
      ZachetyCommand = new RelayCommand(Zachety);
      FinalExamCommand = new RelayCommand(v => ComplexTestMode(v));
      HomeExamCommand = new RelayCommand(ExamMode);
      // Each mode switch first sets its flag, which clears the other flags, and then calls
      // AfterItemChanged so that the chapters or tickets are rebuilt for the new mode.
      SwitchToChapterModeCommand = new RelayCommand(() => { IsChapterMode = true; AfterItemChanged(); });
      SwitchToTicketModeCommand = new RelayCommand(() => { IsTicketMode = true; AfterItemChanged(); });
      SwitchToComplexTicketModeCommand = new RelayCommand(() => { IsComplexTicketMode = true; AfterItemChanged(); });

      // User picks in each list reach their handler through UserSelectedItem. The category list is
      // hooked on SelectedItemChanged instead, which is the event that code such as
      // OnInitController and the PageUp/PageDown handler works through.
      Subjects = new SelectableModel<SubjectComm>();
      Subjects.UserSelectedItem += SubjectChanged;
      Themes = new SelectableModel<ThemeWithStatistic>();
      Themes.UserSelectedItem += ThemeChanged;
      Tickets = new SelectableModel<TicketInfo>();
      Tickets.UserSelectedItem += TicketChanged;
      Chapters = new SelectableModel<ThemeWithStatistic>();
      Chapters.UserSelectedItem += ChapterChanged;
      AvailableCategories = new SelectableList<Category>();
      AvailableCategories.SelectedItemChanged += CategoryChanged;

      // The selectable ticket counts run from 1 to 9, and each one is added with -1 as its second
      // argument.
      TicketCount = new SelectableModel<int>();
      TicketCount.AddItem(1, -1);  
      TicketCount.AddItem(2, -1);
      TicketCount.AddItem(3, -1);
      TicketCount.AddItem(4, -1);
      TicketCount.AddItem(5, -1);
      TicketCount.AddItem(6, -1);
      TicketCount.AddItem(7, -1);
      TicketCount.AddItem(8, -1);
      TicketCount.AddItem(9, -1);
      // Three is only the starting choice. Reload replaces it with the QuizTicketCount saved in
      // the layout.
      TicketCount.SelectItem(3);
      // This is an assignment rather than "+=", so SwitchTicketCount becomes the only handler, and
      // it saves the chosen count to the layout.
      TicketCount.UserSelectedItem = SwitchTicketCount;
      // Chapter mode is the starting mode. Setting the flag to true also clears the other four
      // flags.
      IsChapterMode = true;
    }

    #region Binded Properties
    /// <summary>
    /// The value is read live from UserService, so bindings only see a change when
    /// ProgUpdateAvailable is raised, which the ProgAboutTooltip setter and ShowAbout both do.
    /// </summary>
    public bool ProgUpdateAvailable { get { return UserService.UpdateAvailable; } }
    string _progAboutTooltip;
    public string ProgAboutTooltip
    {
      get { return _progAboutTooltip; }
      set
      {
        // The assigned value is ignored. Any assignment, such as the empty string set in Load,
        // runs an update check and rebuilds the tooltip.
        UserService.UpdateCheck();
        // The tooltip is the program title plus the version string. The update notice, the update
        // text and the details hint are appended only when UserService reports that an update is
        // available.
        _progAboutTooltip = UserService.ProgTitle
        + strings.ProgVersion
        + (UserService.UpdateAvailable ? strings.UpdateAvailable + UserService.UpdateText + strings.DetailsHere : "")
        ;
        // Raising ProgUpdateAvailable as well refreshes any binding to the update flag, since
        // UpdateCheck may have changed it.
        RaisePropertyChanged(strings.ProgAboutTooltip);
        RaisePropertyChanged(strings.ProgUpdateAvailable);
      }
    }
    #endregion

    #region Visibility properties
    public bool TicketCountVisible
    {
      get { return ticketCountVisible; }
      set { ticketCountVisible = value; RaisePropertyChanged(strings.TicketCountVisible); }
    }
    /// <summary>
    /// The selected value becomes ticketsCount when a zachet or complex test is started from
    /// ChapterChanged, and the digit keys 1 to 9 change it while the picker is visible.
    /// </summary>
    public SelectableModel<int> TicketCount { get; set; }
    /// <summary>Есть ли доступ к программе обновления</summary>
    public bool IsServerMode { get { return !GlobalSettings.IsStandAlone; } }

    /// <summary>Выбран режим тестирования по темам</summary>
    public bool IsChapterMode
    {
      get { return isChapterMode; }
      set
      {
        isChapterMode = value;
        // Only a true value clears the other flags. Those setters receive false and so do not
        // cascade any further, and assigning false to this flag leaves the other flags as they
        // are.
        if (value)
          IsTicketMode = IsComplexTicketMode = IsZachetMode = IsComplexTestMode = false;
        RaisePropertyChanged(strings.IsChapterMode);
      }
    }
    /// <summary>выбран режим тестирования по билетам</summary>
    public bool IsTicketMode
    {
      get { return isTicketMode; }
      set
      {
        isTicketMode = value;
        // This follows the same exclusion rule as IsChapterMode: setting the flag to true clears
        // the other four flags.
        if (value)
          IsChapterMode = IsComplexTicketMode = IsZachetMode = IsComplexTestMode = false;
        RaisePropertyChanged(strings.IsTicketMode);
      }
    }
    /// <summary>Выбран комплексный экзамен по билетам</summary>
    public bool IsComplexTicketMode
    {
      get { return isComplexTicketMode; }
      set
      {
        isComplexTicketMode = value;
        if (value)
          IsChapterMode = IsTicketMode = IsZachetMode = IsComplexTestMode = false;
        RaisePropertyChanged(strings.IsComplexTicketMode);
      }
    }
    /// <summary>Выбран режим тестирования по зачетам</summary>
    public bool IsZachetMode
    {
      get { return isZachetMode; }
      set
      {
        isZachetMode = value;
        if (value)
          IsChapterMode = IsTicketMode = IsComplexTicketMode = IsComplexTestMode = false;
        RaisePropertyChanged(strings.IsZachetMode);
      }
    }
    /// <summary>Выбран режим тестирования по комплексному билету</summary>
    public bool IsComplexTestMode
    {
      get { return isComplexTestMode; }
      set
      {
        isComplexTestMode = value;
        if (value)
          IsChapterMode = IsTicketMode = IsComplexTicketMode = IsZachetMode = false;
        RaisePropertyChanged(strings.IsComplexTestMode);
      }
    }
    /// <summary>Показывает доступно ли тестирование по темам</summary>
    public bool IsChapters { get; private set; }
    /// <summary>Показывает доступно ли тестирование по билетам</summary>
    public bool IsTickets { get; private set; }
    /// <summary>Показывает доступно ли тестирование по билетам в комплексном режиме</summary>
    public bool IsComplexTickets { get; private set; }
    /// <summary>Показывает доступно ли тестирование по зачетному билету</summary>
    public bool IsZachets { get; private set; }
    /// <summary>Показывает доступно ли комплексное тестирование</summary>
    public bool IsComplexTest { get; private set; }
    /// <summary>Доступны ли внутренние экзамены</summary>
    public bool IsInternalExam { get; private set; }

    /// <summary>Доступны ли повторные экзамены</summary>
    public bool IsRepeatExam { get; private set; }
    #endregion

    #region commands
    /// <summary>команда для переключения в режим тестирования по темам</summary>
    public ICommand SwitchToChapterModeCommand { get; set; }
    /// <summary>команда для переключения в режим тестирования по билетам</summary>
    public ICommand SwitchToTicketModeCommand { get; set; }
    /// <summary>команда для переключения в режим комплексного экзамена по билетам</summary>
    public ICommand SwitchToComplexTicketModeCommand { get; set; }
    /// <summary>команда для запуска тестирования по зачетному билету</summary>
    public ICommand ZachetyCommand { get; set; }
    /// <summary>команда для запуска комплексного тестирования</summary>
    public ICommand FinalExamCommand { get; set; }
    /// <summary>команда для запуска внутреннего экзамена</summary>
    public ICommand HomeExamCommand { get; set; }
    /// <summary>команда для показа окна о программе</summary>
    public ICommand ShowAboutCommand { get; set; }
    /// <summary>команда для перехода к справке</summary>
    public ICommand GoToHelpCommand { get; set; }
    /// <summary>команда для перехода к умному инструктору</summary>
    public ICommand GoToSmartCommand { get; set; }
    #endregion

    #region реакции на изменения состояний
    /// <summary>Метод для обработки ситуации, когда пользователь устанавливает другую категорию</summary>
    /// <param name="arg">категория</param>
    void CategoryChanged(Category arg)
    {
      // The saved category id is what every category filter in this class reads, including the
      // ones for subjects, menu items, tickets and statistics.
      StudentSettings.CurrentCategoryId = arg.id;

      // The category's ConspectPath and PddPath are passed to PddDownloader.Load before the lists
      // are rebuilt.
      PddDownloader.Load(arg.ConspectPath, arg.PddPath);

      //Сбрасываем кэш
      zachetThemes = complexThemes = null;
      // The caches were nulled on the line above, so Reload rebuilds the zachet and complex lists
      // for the new category along with the subjects and the availability flags.
      Reload();
    }
    /// <summary>Метод для обработки ситуации, когда пользователь переключает режимы</summary>
    private void AfterItemChanged()
    {
      // Zachety and ComplexTestMode empty the Themes list. When Themes is empty, the list is
      // refilled from the current subject before returning to a theme-based mode. Complex-ticket
      // mode needs no theme, so it goes straight to ThemeChanged.
      if (!Themes.Any() && !IsComplexTicketMode)
        SubjectChanged(Subjects.SelectedItem?.Item);
      // ThemeChanged rebuilds Chapters or Tickets for whichever theme is currently selected,
      // according to the mode that was just set.
      ThemeChanged(Themes.SelectedItem?.Item);
    }
    /// <summary>Метод для показа окна о программе</summary>
    private void ShowAbout()
    {
      // Raising ProgUpdateAvailable before the about window opens makes the update indicator show
      // the current UserService state.
      RaisePropertyChanged(strings.ProgUpdateAvailable);
      UserService.ShowAboutWithUpdate();
    }
    /// <summary>Метод для перехода к справке</summary>
    private void GoToHelp()
    {
      UserService.GoToTestsHelp();
    }
    /// <summary>Метод для перехода к умному инструктору</summary>
    private void GoToSmart()
    {
      // Process.Start is given the resource string GoToSmartComponentView as is.
      Process.Start(strings.GoToSmartComponentView);
    }
    #endregion

    #region commands

    #region TicketModeCommand
    public void SwitchTicketCount(int ticCount)
    {
      // The layout is written back only when the count actually differs, so picking the same
      // number again causes no save.
      CommunicationsClasses.Contracts.UserLayout currLayout = CommunicationCtrl.LoadLayout();
      if (currLayout.QuizTicketCount != ticCount)
      {
        currLayout.QuizTicketCount = ticCount;
        CommunicationCtrl.SaveLayout(currLayout);
      }
    }
    #endregion

    #region helper methods for common actions
    /// <summary>Вспомогательный метод для получения режима тестирования</summary>
    LessonTypes TestMode
    {
      get
      {
        // The order of these checks matters only if several flags were true at once, which the
        // setters prevent.
        if (IsChapterMode) return LessonTypes.ChapterTraining;
        if (IsTicketMode) return LessonTypes.ThemeTicket;
        if (IsComplexTicketMode) return LessonTypes.ComplexTicket;
        // Zachet and complex test modes, and a state with no mode on, all map to Zachet.
        return LessonTypes.Zachet;
      }
    }
    #endregion

    #region SectionMode
    private void SetChapterMode() { IsChapterMode = true; AfterItemChanged(); }
    private void SetTicketMode() { IsTicketMode = true; AfterItemChanged(); }
    private void SetComplexTicketMode() { IsComplexTicketMode = true; AfterItemChanged(); }

    /// <summary>Метод для запуска тестирования по главам</summary>
    /// <param name="chapter">тема</param>
    private void ChapterChanged(ThemeWithStatistic chapter)
    {
      TestingTypeComm item;
      if (IsChapterMode)
      {
        // Chapter mode starts from the one training menu item that holds only chapters. Single
        // throws if there is no such item or more than one. The Clone() result is changed here,
        // not the item in allMenuItems.
        item = allMenuItems.Single(t => t.IsTraining && t.containOnlyChapters).Clone();
        item.ExternalThemes = new List<ExternalThemeComm>();
        var theme = chapter.Theme;
        item.LessonType = TestMode;

        // The chosen chapter's id becomes the only external theme, so the test covers just that
        // chapter.
        item.ExternalThemes.Add(new ExternalThemeComm(theme.id));
      }
      else if (IsZachetMode || IsComplexTestMode)
      {
        // In zachet and complex-test modes the picked entry is itself the test. The number of
        // tickets comes from the TicketCount picker, which always has a selection because the
        // constructor selects 3.
        item = chapter.Theme.Clone();
        item.ticketsCount = TicketCount.SelectedItem.Item;
      }
      else
        item = chapter.Theme.Clone();

      // The test is limited to the current category only, whatever categories the menu item
      // listed.
      item.Category = new List<int>() { StudentSettings.CurrentCategoryId };

      // Outside stand-alone mode the item is built but not started here.
      if (GlobalSettings.IsStandAlone)
        CommunicationCtrl.StartTestPractice(item);
    }
    /// <summary>Метод для обработки ситуации, когда пользователь выбирает другую тему (либо комплексный тест)</summary>
    /// <param name="item">выбранная тема и параметры теста</param>
    private void ThemeChanged(ThemeWithStatistic item)
    {
      TicketCountVisible = false;
      // A null theme ends the method in every mode except complex-ticket mode. That mode lists
      // only tickets that have no theme, so it does not need one.
      if (item == null && !IsComplexTicketMode)
        return;

      Chapters.Clear();
      //Загрузка глав
      if (IsChapterMode)
      {
        List<TestingTypeComm> list = new List<TestingTypeComm>();

        // The child themes are already filtered to the current category. They are then sorted by
        // SortOrder before being shown.
        foreach (var child in GetChildrenThemesForTheme(item.Theme.UnderlyingObject.Id))
          list.Add(child);
        foreach (var theme in list.OrderBy(t => t.SortOrder).Select(t => new ThemeWithStatistic(t)))
        {
          TestingTypeComm menuItem = theme.Theme;
          // Each chapter is shown one level deeper than its stored Level, so a stored level of 1
          // becomes 2.
          int level = menuItem.Level;
          level++;
          menuItem.Level = level;
          Chapters.Add(theme);
        }
        // Fills each chapter's Progress from the student's progress data for the current lesson
        // type.
        UpdateThemesInfo(Chapters.Select(t => t.Item));
      }
      //Загрузка билетов
      if (IsTicketMode)
      {
        Tickets.Clear();
        // Lists the tickets of the current category whose ThemeId equals the selected theme's
        // underlying id.
        foreach (var ticket in CommunicationCtrl.GetTickets().Where(ti => ti.Category == StudentSettings.CurrentCategoryId && ti.ThemeId == item?.Theme?.UnderlyingObject?.Id))
          Tickets.Add(new TicketInfo(ticket));
        UpdateTicketsInfo(Tickets);
      }
      //Загрузка комплексных вариантов
      if (IsComplexTicketMode)
      {
        Tickets.Clear();
        // Complex tickets are those of the current category that have no ThemeId and a TicketType
        // equal to 3.
        foreach (var ticket in
          CommunicationCtrl.GetTickets().Where(ti => ti.Category == StudentSettings.CurrentCategoryId && !ti.ThemeId.HasValue && ti.TicketType == 3))
          Tickets.Add(new TicketInfo(ticket));
        UpdateTicketsInfo(Tickets);
      }
    }
    /// <summary>Метод для обработки ситуации, когда пользователь хочет запустить тестирование по зачетному билету</summary>
    private void Zachety()
    {
      // The guard also covers a call before Reload has built zachetThemes, because IsZachets stays
      // false until then.
      if (!IsZachets) return;
      ClearLists();
      // Setting the flag clears the other modes and shows the ticket-count picker.
      IsZachetMode = TicketCountVisible = true;
      // The zachet themes are offered as chapters; picking one starts it (ChapterChanged).
      foreach (var theme in zachetThemes) Chapters.Add(theme);
    }
    private void ClearLists() {
      Themes.Clear();
      Chapters.Clear();
      Tickets.Clear();
    }
    /// <summary>Метод для обработки ситуации, когда пользователь хочет запустить тестирование по комплексному тесту, внутреннему экзамену, повторному экзамену</summary>
    /// <param name="state">наименование экзамена</param>
    private void ComplexTestMode(object state)
    {
      // The parameter is compared with three resource strings. A parameter that matches none of
      // them does nothing.
      if (Equals(state, strings.Итоговые))
      {
        ClearLists();
        IsComplexTestMode = TicketCountVisible = true;
        // The complex tests are offered as chapters; picking one starts it (ChapterChanged).
        foreach (var theme in complexThemes) Chapters.Add(theme);
        return;
      }
      if (Equals(state, strings.ВнутреннийЭкзамен))
        CommunicationCtrl.StartTestPractice(CloneForCurrentCategoryAndMode(internalExam));
      if (Equals(state, strings.ПовторныйЭкзамен))
        CommunicationCtrl.StartTestPractice(CloneForCurrentCategoryAndMode(repeatExam));
    }
    /// <summary>Метод для запуска тестирования по внутренним экзаменам</summary>
    private void ExamMode()
    {
      // Nothing happens when no menu item is flagged IsHomeExam. The lesson type set by the clone
      // is then overwritten with Zachet.
      var HomeExam = allMenuItems.FirstOrDefault(m => m.IsHomeExam);
      if (HomeExam != null) {
        HomeExam = CloneForCurrentCategoryAndMode(HomeExam);
        HomeExam.LessonType = LessonTypes.Zachet;
        CommunicationCtrl.StartTestPractice(HomeExam);
      }
    }
    #endregion
    /// <summary>Метод для обработки ситуаци, когда пользователь меняет тему (но не главу)</summary>
    private void SubjectChanged(SubjectComm item)
    {
      TicketCountVisible = false;
      ClearLists();

      // IsChapters stays false unless at least one theme is found for the subject.
      IsChapters = false;
      // A subject change leaves the zachet, complex-test and complex-ticket modes and goes back to
      // chapter mode. Chapter and ticket modes are kept as they are.
      if (!IsChapterMode && !IsTicketMode) IsChapterMode = true;
      if (item == null) return;
      //Загрузка параграфов
      List<TestingTypeComm> menuItems = allMenuItems;
      // Themes appear in the order of the subject's ThemeIds. An id with no menu item in the
      // current category is skipped.
      foreach (var id in item.ThemeIds)
      {
        TestingTypeComm menuItem = menuItems.FirstOrDefault(m => m.id == id && m.Category.Contains(StudentSettings.CurrentCategoryId));
        if (menuItem != null)
          Themes.Add(new ThemeWithStatistic(menuItem));
      }

      if (Themes.Any())
      {
        Themes.SelectItem(Themes[0].Item);  //Надо, иначе следующая строка сбросит все
        // Raising the selection runs the normal theme-pick path, so Chapters or Tickets get filled
        // for the first theme.
        Themes.RaiseItemSelected(Themes[0].Item);
        IsChapters = true;
      }
    }

    void TicketChanged(TicketInfo ticket)
    {
      TestingTypeComm mode=null;
      // The test is built from the menu item whose id is 135. First throws when that item is
      // missing.
      mode = allMenuItems.First(m => m.id == 135);
      mode = CloneForCurrentCategoryAndMode(mode);
      mode.IsTraining = false;
      if (IsComplexTicketMode)
      {
        mode.themeName = strings.ComplexExamtheme;
        // A complex ticket is attached to the first complex menu item of the current category.
        TestingTypeComm exam = CloneForCurrentCategoryAndMode(allMenuItems.First(m => m.isComplex && m.Category.Contains(StudentSettings.CurrentCategoryId)));
        mode.ExternalThemes = new List<ExternalThemeComm>() { new ExternalThemeComm(exam.id) };
      }
      else
      {
        // A theme ticket is attached to the menu item whose underlying id equals the ticket's
        // ThemeId. First throws when there is no such item in the category.
        TestingTypeComm exam = allMenuItems.First(m => m.UnderlyingObject.Id == ticket.Ticket.ThemeId && m.Category.Contains(StudentSettings.CurrentCategoryId));
        mode.ExternalThemes = new List<ExternalThemeComm>() { new ExternalThemeComm(exam.id) };
      }

      mode.Ticket = ticket.Ticket;
      // A run started from a ticket always covers exactly that one ticket.
      mode.ticketsCount = 1;
      if (GlobalSettings.IsStandAlone) 
        CommunicationCtrl.StartTestPractice(mode);
    }
    /// <summary>Метод для получения всех дочерних тем для данной темы</summary>
    /// <param name="parentId">ID родиетльской темы</param>
    /// <returns>Набор всех дочерних тем</returns>
    IEnumerable<TestingTypeComm> GetChildrenThemesForTheme(int parentId)
    {
      // The menu's child themes are narrowed to those that list the current category.
      return CommunicationCtrl.GetChildrenThemesForTheme(parentId).Where(m => m.Category.Contains(StudentSettings.CurrentCategoryId));
    }
    /// <summary>Метод для загрузки статистики текущего студента</summary>
    /// <param name="ticketInfos">выбранный билет. Эта статистика показывает во всплывающем окне (ощущение что прогресс правельный)</param>
    private void UpdateTicketsInfo(SelectableModel<TicketInfo> ticketInfos)
    {
      try
      {
        StudentHistoryComm history = CommunicationCtrl.GetStudentHistory();
        // The current mode's lesson type decides which history entries apply. For example, entries
        // recorded as chapter training are ignored while ticket mode is active.
        int lessonType = (int)TestMode;
        foreach (var lesson in history.TestHistory.Where(his => his.LessonTypeId == lessonType))
        {
          // Complex tickets have no theme, so in that mode a null themeId is what matches them.
          int? themeId = lessonType != (int)LessonTypes.ComplexTicket ? lesson.Theme?.UnderlyingObject.Id : null;
          foreach (var ticketHist in lesson.Tickets)
          {
            // The stored ticket number is parsed with int.Parse. A non-numeric value throws into
            // the catch below, which logs it and abandons the rest of the update.
            var ticket = ticketInfos.FirstOrDefault(t => t.Item.Ticket.ThemeId == themeId && t.Item.Ticket.Number == int.Parse(ticketHist.TicketNumber));
            if (ticket != null)
            {
              int quCount = ticket.Item.Ticket.QuestionIds.Count;
              // A ticket counts as correct only when it has a state for every question and all of
              // them are correct. For example, 20 correct states on a 21-question ticket is not
              // correct.
              ticket.Item.IsCorrect = ticketHist.QuestionsState.Count == quCount && ticketHist.QuestionsState.All(q => q.State == QuestionStates.Correct);
              // A ticket counts as wrong when it ended failed (too many errors, time up or stopped).
              ticket.Item.IsWrong = ticketHist.State.HasFlag(TestStates.Failed);
              // Progress is correct answers times 100 divided by the ticket's question count,
              // using integer division: 7 of 20 correct gives 35. A ticket with no questions throws
              // here and stops the whole update.
              ticket.Item.Progress = ticketHist.QuestionsState.Count(q => q.State == QuestionStates.Correct) * 100 / quCount;
            }
          }
        }
      }
      catch (Exception err) { Log.WriteException(err); }
    }
    /// <summary>Метод для загрузки статистики текущего студента</summary>
    /// <param name="themes">Список тем в выбранном параграфе.</param>
    void UpdateThemesInfo(IEnumerable<ThemeWithStatistic> themes)
    {
      try
      {
        // A theme with no recorded progress gets 0, through the "?? 0" fallback.
        StudentProgressInfoComm progress = CommunicationCtrl.GetStudentProgress();
        foreach (var theme in themes)
          theme.Progress = progress.GetProgress(theme.Theme.UnderlyingObject.Id, StudentSettings.CurrentCategoryId, (int)TestMode) ?? 0;

        Dictionary<int, List<int>> ids;
        // Ticket progress here is ten times the number of distinct question ids, matched by the
        // ticket's Index. Seven distinct ids give 70, and a repeated id counts once.
        if (progress.TicketToQuestionsMap.TryGetValue(TestMode, out ids))
          foreach (var tic in Tickets)
          {
            List<int> quids;
            if (ids.TryGetValue(tic.Item.Index, out quids))
              tic.Item.Progress = quids.Distinct().Count() * 10;
          }
      }
      catch (Exception err)
      {
        Log.WriteException(err);
      }
    }
    #endregion

    /// <summary>Загрузка в окно всех настроек и состояний</summary>
    public override void Load()
    {
      // Reload runs only on the first Load. Assigning the empty string to ProgAboutTooltip then
      // refreshes the tooltip through its setter.
      base.Load();
      LoadIfEmpty();
      ProgAboutTooltip = "";
    }

    private void LoadIfEmpty()
    {
      // A category with no subjects leaves Subjects empty, so every later Load runs Reload again.
      if (Subjects.Any()) return;
      Reload();
    }

    private void Reload()
    {
      // Restores the ticket count saved in the layout, overriding the constructor's default of 3.
      TicketCount.SelectItem(CommunicationCtrl.LoadLayout().QuizTicketCount);
      Subjects.Clear();
      foreach (var subject in CommunicationCtrl.GetSubjects().Where(s => s.Categories.Contains(StudentSettings.CurrentCategoryId)))
        Subjects.Add(subject);

      //Выбираем первый предмет
      Subjects.SelectedItem = Subjects.FirstOrDefault();
      // The first subject is selected in the list, and then SubjectChanged is called directly so
      // that themes and chapters load without waiting for a user pick.
      Subjects.SelectItem(Subjects.SelectedItem?.Item);
      SubjectChanged(Subjects.SelectedItem?.Item);

      RaisePropertyChanged(strings.IsTickets);
      // Plain tickets are those of the current category with a TicketType below 3.
      IsTickets = CommunicationCtrl.GetTickets().FirstOrDefault(m => m.Category == StudentSettings.CurrentCategoryId && m.TicketType < 3) != null;

      RaisePropertyChanged(strings.IsComplexTickets);
      // Complex tickets are those of the current category with a TicketType above 2, so a category
      // with only type 3 tickets has IsComplexTickets true and IsTickets false.
      IsComplexTickets = CommunicationCtrl.GetTickets().Where(m => m.Category == StudentSettings.CurrentCategoryId && m.TicketType > 2).Any();

      RaisePropertyChanged(strings.IsZachets);
      // The list is built only when the cache is null, that is, on the first Reload or after
      // CategoryChanged. The filter keeps any item that is IsSrez or isTheme.
      if (zachetThemes == null)
      {
        zachetThemes = new List<ThemeWithStatistic>();
        foreach (var item in allMenuItems.Where(m => (m.IsSrez || m.isTheme && !m.IsSrez) && m.Category.Contains(StudentSettings.CurrentCategoryId)).OrderBy(m => m.SortOrder).Select(m => new ThemeWithStatistic(m)))
          zachetThemes.Add(item);
      };
      IsZachets = zachetThemes.Any();

      RaisePropertyChanged(strings.IsComplexTest);
      if (complexThemes == null)
      {
        complexThemes = new List<ThemeWithStatistic>();
        foreach (var item in allMenuItems.Where(m => m.isComplex && m.forStudent && !m.IsHomeExam && m.Category.Contains(StudentSettings.CurrentCategoryId)).OrderBy(m => m.SortOrder).Select(m => new ThemeWithStatistic(m)))
        {
          // The complex exam's shared theme name is shown under its local resource name in this
          // menu.
          if (item.Theme.themeName== strings.ComplexExamtheme)
            item.Theme.themeName = strings.ComplexExamthemeLocal;
          complexThemes.Add(item);
        }
      }
      IsComplexTest = complexThemes.Any();

      RaisePropertyChanged(strings.IsInternalExam);
      // Each exam is the first matching menu item for the category. When there is none, the exam
      // field stays null and its availability flag is false.
      internalExam = allMenuItems.FirstOrDefault(m => m.IsExam && m.Category.Contains(StudentSettings.CurrentCategoryId));
      IsInternalExam = internalExam != null;

      RaisePropertyChanged(strings.IsRepeatExam);
      repeatExam = allMenuItems.FirstOrDefault(m => m.IsRepeatExam && m.Category.Contains(StudentSettings.CurrentCategoryId));
      IsRepeatExam = repeatExam != null;

      // This one notification after all the values are assigned refreshes every binding, including
      // the availability flags raised before their new values were set.
      RaisePropertyChanged(strings.AllProperties);
      // The view's DataContext is set back to this view model at the end of every Reload.
      View.DataContext = this;
    }

    /// <summary>
    /// Clones the item, limits it to the current category, and sets the lesson type from TestMode
    /// as it is when the call is made.
    /// </summary>
    TestingTypeComm CloneForCurrentCategoryAndMode(TestingTypeComm target)
    {
      var clone = target.Clone();
      clone.Category = new List<int>() { StudentSettings.CurrentCategoryId };
      clone.LessonType = TestMode;
      return clone;
    }

    #region keyboard navigation
    /// <summary>Обрабатывает клавиши, наличие которых свидетельствует о том, что пользователь хочет управлять программой с клавиатуры</summary>
    /// <param name="e">нажатый клавиатурный элемент</param>
    public override void OnKeyPressed(KeyEventArgs e)
    {
      // When Alt is held, WPF reports the pressed key in SystemKey rather than Key. Alt+1 to Alt+3
      // switch mode only if that mode is available, and Alt+0 starts the home exam in stand-alone
      // mode. Any other key falls through to the F1 checks below.
      if (Keyboard.Modifiers.Has(ModifierKeys.Alt))
        if (e.SystemKey == Key.D1 && IsChapters)
        {
          e.Handled = true;
          IsChapterMode = true;
          AfterItemChanged();
          return;
        }
        else if (e.SystemKey == Key.D2 && IsTickets)
        {
          e.Handled = true;
          IsTicketMode = true;
          AfterItemChanged();
          return;
        }
        else if (e.SystemKey == Key.D3 && IsComplexTickets)
        {
          e.Handled = true;
          IsComplexTicketMode = true;
          AfterItemChanged();
          return;
        }
        else if (e.SystemKey == Key.D0 && GlobalSettings.IsStandAlone)
        {
          e.Handled = true;
          ExamMode();
          return;
        }

      // Shift+F1 has to be tested before plain F1, because F1 alone would also match the Shift
      // case.
      if 
      (
        e.Key == Key.F1 && Keyboard.Modifiers.Has(ModifierKeys.Shift)
      )
      {
        e.Handled=true;
        GoToSmart();
      }
      else if (e.Key == Key.F1)
      {
        e.Handled = true;
        GoToHelp();
      }
      else
      if (GlobalSettings.IsStandAlone)
        base.OnKeyPressed(e);
      else
      {
        // Alt+4 to Alt+7, the ticket-count digits and category cycling are handled only outside
        // stand-alone mode.
        if (Keyboard.Modifiers.Has(ModifierKeys.Alt))
          if (e.SystemKey == Key.D4 && IsZachets)
          {
            e.Handled = true;
            Zachety();
            return;
          }
          else if (e.SystemKey == Key.D5 && IsComplexTest)
          {
            e.Handled = true;
            ComplexTestMode(strings.Итоговые);
            return;
          }
          else if (e.SystemKey == Key.D6 && IsInternalExam)
          {
            e.Handled = true;
            ComplexTestMode(strings.ВнутреннийЭкзамен);
            return;
          }
          else if (e.SystemKey == Key.D7 && IsRepeatExam)
          {
            e.Handled = true;
            ComplexTestMode(strings.ПовторныйЭкзамен);
            return;
          }
        // While the ticket-count picker is visible, the digits 1 to 9 choose the count. For
        // example, D4 minus D0 gives 4. D0 is excluded because 0 is not an offered count.
        if (TicketCountVisible && e.Key > Key.D0 && e.Key <= Key.D9)
        {
          TicketCount.RaiseItemSelected((int)e.Key - (int)Key.D0);
          e.Handled = true;
        }
        else if ((e.Key == Key.Next || e.Key == Key.Prior) && AvailableCategories.Count > 1)
        {
          var categories = AvailableCategories;

          // PageUp (Prior) and PageDown (Next) cycle through the categories with wrap-around. With
          // three categories, PageUp at index 0 moves to index 2, and PageDown at index 2 moves to
          // 0.
          int index = categories.IndexOf(categories.SelectedItem);
          index += e.Key == Key.Prior ? -1 : 1;
          if (index < 0) index = categories.Count - 1;
          if (index >= categories.Count) index = 0;
          categories.SelectedItem = categories[index];
          e.Handled = true;
        }
        else base.OnKeyPressed(e);
      }
    }
    #endregion

    protected override void OnInitController(BaseController source)
    {
      base.OnInitController(source);
      try
      {
        // Only directory categories whose ids are in Category.AvailableCategories are listed.
        List<int> available = Category.AvailableCategories;
        AvailableCategories.AddRange(CommunicationCtrl.GetDirectories().Get<Category>().Where(a => available.Contains(a.id)));
        // The configured favourite category is selected. A missing setting, a non-numeric value or
        // an id that is not listed throws, is logged as a warning, and skips the statistic reset.
        int selected = int.Parse(ConfigurationManager.AppSettings[strings.FavorityCategoryId]);

        AvailableCategories.SelectedItem = AvailableCategories.First(a => a.id == selected);

        // Test statistics for the current category are reset every time the controller starts,
        // unless StudentSettings.DontResetStatistic is set.
        if (!StudentSettings.DontResetStatistic)
          CommunicationCtrl.ResetTestStatistic(StudentSettings.CurrentCategoryId, null, true);
      }
      catch (Exception)
      {
        Log.WriteWarning(strings.CategoryDefenitionError);
      }
    }

    public override void Loaded()
    {
      base.Loaded();
      // Once the view has loaded, the chapters or tickets are rebuilt for the current mode and the
      // selected theme.
      AfterItemChanged();
    }

  }
}
