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
			Assert.Equal(Localization.Get("Menu_AreYouSureQuit"), labels[0].text);
			Assert.NotEqual("Menu_AreYouSureQuit", labels[0].text);
			Assert.Equal(1f, dialog.GetComponent<UIPanel>().alpha);

			Frame();
			Frame(KeyCode.D);
			Frame();
			Frame(KeyCode.Return);
			Assert.Equal(new[] { "no" }, answers);
			Assert.Equal(0f, dialog.GetComponent<UIPanel>().alpha);
		}
	}
}
