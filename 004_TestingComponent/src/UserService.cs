/*
 * Keeps update state and shows the about and update dialogs, all through static members.
 * UpdateCheck starts an asynchronous check through nsProtection.Protection. Its callback sets
 * UpdateAvailable and appends the found version to UpdateText. ShowUpdate and ShowAboutWithUpdate
 * read that shared state to decide whether to offer the download link or only show a message.
 */
using CommunicationsClasses.Others;
using CustomWpfControls.Message;

using TestingComponent.Classes;

using nsProtection;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using CustomWpfControls.Classes;
using System;
using System.Windows.Input;
using CommunicationsClasses;
using System.Diagnostics;

namespace TestingComponent
{
  public static class UserService
  {
    public static string UpdateLink { get; private set; }
    public static string UpdateText { get; private set; }
    public static string ProgTitle { get; private set; }
    public static bool UpdateAvailable { get; private set; }
    public static bool isUpdateChecking { get; private set; }
    public static int UpdateAttempts { get; private set; }

    static UserService()
    {
      // Every text here comes from Services.McDonald.Encode applied to a fixed string, and the
      // title puts Utils.AppVersion between two such pieces.
      UpdateLink = Services.McDonald.Encode("aHR0cDovL2Q4LXRlc3RzLmNvbQ==");
      UpdateText = Services.McDonald.Encode("0J/RgNC40LvQvtC20LXQvdC40LUgSW50ZXJhY3RpdmUgVGVzdGluZyA0VElNRSDQvdC1INC80L7QttC10YIg0L7RgtC60YDRi9Cy0LDRgtGM0YHRjywg0LrQu9C40LrQvdC40YLQtSDQutC90L7Qv9C60YMg0L3QuNC20LUsINGH0YLQvtCx0Ysg0L/QvtC70YPRh9C40YLRjCDQv9C+0YHQu9C10LTQvdGOINCy0LXRgNGB0LjRji4=");
      ProgTitle = Services.McDonald.Encode("SW50ZXJhY3RpdmUgVGVzdGluZyA0VElNRSAiIiBWZXJzaW9u") + Utils.AppVersion + Services.McDonald.Encode("Ig==");
      UpdateAvailable = false;
    }

    public static void GoToTestsHelp()
    {
      Process.Start(Services.McDonald.Encode("aHR0cDovL2Q4LXRlc3RzLmNvbS90ZXN0cw=="));
    }

    public static void GoToTestsDownload()
    {
      Process.Start(UpdateLink);
    }

    public static void ShowAboutWithUpdate()
    {
      ShowAbout();
      if (UpdateAvailable)
      {
        ShowUpdate();
      }
    }

    public static void ShowAbout()
    {
      // Kept so the click handler below can ignore clicks made within one second of building the
      // window.
      var startTime = DateTime.Now;

      MessageWindowBase aboutWindow;

      if (!GlobalSettings.IsChildrenApp)
      {
        aboutWindow = new MessageWindow();
      }
      else
      {
        aboutWindow = new CustomWpfControls.Children.MessageWindow();
      }

      // F1 closes the about window too, in addition to its usual escape keys.
      aboutWindow.SetAdditionalEscapeKeys(new Key[] { Key.F1 });

      string logo;

      if (GlobalSettings.IsChildrenApp)
      {
        logo = Services.McDonald.Encode("aW1hZ2VzL2Fib3V0X2xvZ29fZmluYWw=");
      }
      else
      {
        logo = Services.McDonald.Encode("aW1hZ2VzL2Fib3V0X2xvZ28=");
      }


      var bmp = new BitmapImage(new Uri(logo));

      var img = new Image
      {
        Source = bmp,
        Height = bmp.Height,
        Width = bmp.Width
      };

      img.MouseUp += new MouseButtonEventHandler((sender, e) =>
      {
        if ((DateTime.Now - startTime) < new TimeSpan(0, 0, 1)) return;
        // A later click closes whichever MessageWindowBase contains the image.
        UIHelpers.TryFindParent<MessageWindowBase>(img).NeedClose();
      });

      aboutWindow.SetChild(img);

      TestApplication.ShowMessageDialog(aboutWindow);
    }

    public static void ShowUpdate()
    {
      // UpdateCheck can return false right after it starts a check, because the result arrives in
      // the callback; in that case the else branch shows the current UpdateText.
      if (UpdateAvailable || UpdateCheck())
      {
        if (TestApplication.AskConfirmation(UpdateText + Services.McDonald.Encode("0JPQtdGA0YHQuNGPIC4="), ProgTitle) == DialogResults.Yes)
        {
          Process.Start(UpdateLink);
        }
      }
      else
      {
        TestApplication.ShowMessageBox(ProgTitle, UpdateText);
      }
    }

    public static bool UpdateCheck()
    {
      if (UpdateAvailable){return true;}
      // Only one check runs at a time. UpdateAttempts counts finished callbacks, so after five of
      // them (5 > 4) no new check starts and this returns false.
      if (isUpdateChecking || UpdateAttempts > 4){return false;}
      
      isUpdateChecking = true;
      nsProtection.Protection.CheckForUpdateAsync(new nsProtection.Protection.Act_CheckForUpdateCompleted((s, e) =>
        {
          isUpdateChecking = false;
          // An update counts only when there is no error, no cancellation, and both the version
          // and the URL are non-empty.
          if (e.Error == null && !e.Cancelled && !string.IsNullOrEmpty(e.Result.Version) && !string.IsNullOrEmpty(e.Result.Url))
          {
            UpdateText = Services.McDonald.Encode("0J/RgNC40LvQvtC20LXQvdC40LUgSW50ZXJhY3RpdmUgVGVzdGluZyA0VElNRSDQvdC1INC80L7QttC10YIg0L7RgtC60YDRi9Cy0LDRgtGM0YHRjywg0LrQu9C40LrQvdC40YLQtSDQutC90L7Qv9C60YMg0L3QuNC20LUsINGH0YLQvtCx0Ysg0L/QvtC70YPRh9C40YLRjCDQv9C+0YHQu9C10LTQvdGOINCy0LXRgNGB0LjRji4uINCd0L7QstC+0LUg0LrQvtC70LjRh9C10YHRgtCy0L4g0YDQsNC80L7Rh9C90L44=")+ e.Result.Version;
            UpdateAvailable = true;
          }
          // The attempt is counted whether or not the check succeeded.
          UpdateAttempts++;
        })
        );

      // This returns the state at the time of the call, which stays false unless the callback has
      // already run.
      return UpdateAvailable;
    }
  }
}
