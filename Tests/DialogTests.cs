using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class DialogTests
	{
		private static void Frame(params KeyCode[] keys)
		{
			Input.SetHeld(keys);
			Engine.RunFrame();
		}

		[Fact]
		public void AYesNoDialogOpensWithItsTextAndAnswersOnTheChosenButton()
		{
			Localization.Initialize();
			PlayerControlManager.SetupPossiblePlayerControls();
			// The dialogs are loaded as a scene of their own, built by BuildDialogs alone.
			Engine.RegisterScene("Dialogs", MainScene.BuildDialogs);
			Engine.LoadScene("Dialogs", true);
			var controller = Object.FindObjectOfType<DialogController>();
			var answers = new List<string>();
			controller.AddEventMappings(new List<DialogContextMapping>
			{
				new DialogContextMapping(PS4DialogContext.ResetSave, DialogEventType.Yes, () => answers.Add("yes")),
				new DialogContextMapping(PS4DialogContext.ResetSave, DialogEventType.No, () => answers.Add("no")),
			});

			controller.TryShowDialog(new ModalDialogInfo(ModalDialogType.YesNo, PS4DialogContext.ResetSave, "Menu_AreYouSureQuit", "Menu_AreYouSureRestart"));
			var dialog = Object.FindObjectOfType<YesNoDialog>();
			var labels = dialog.GetComponentsInChildren<UILabel>();
			// The first label is the Title. It must show the localized text, not the raw key.
			Assert.Equal(Localization.Get("Menu_AreYouSureQuit"), labels[0].text);
			Assert.NotEqual("Menu_AreYouSureQuit", labels[0].text);
			Assert.Equal(1f, dialog.GetComponent<UIPanel>().alpha);

			// A request made twice while it shows waits, once, for it to close.
			var next = new ModalDialogInfo(ModalDialogType.YesNo, PS4DialogContext.ResetSave, "Menu_AreYouSureRestart", "Menu_AreYouSureQuit");
			controller.TryShowDialog(next);
			controller.TryShowDialog(next);
			// Read before any frame runs: the queued request must not replace the dialog already
			// showing.
			string shownWhileWaiting = labels[0].text;

			Frame();
			// D steps right from the default Yes to No.
			Frame(KeyCode.D);
			Frame();
			Frame(KeyCode.Return);
			Assert.Equal(new[] { "no" }, answers);
			Assert.Equal(Localization.Get("Menu_AreYouSureQuit"), shownWhileWaiting);
			Frame();
			// Once the first dialog closes, the single queued request shows with its own title.
			Assert.Equal(Localization.Get("Menu_AreYouSureRestart"), labels[0].text);
			Frame();
			Frame(KeyCode.Return);
			Frame();
			Frame();
			// The duplicate request opened no third dialog, and the panel is hidden again.
			Assert.Equal(2, answers.Count);
			Assert.Equal(0f, dialog.GetComponent<UIPanel>().alpha);
		}
	}
}
