/*
 * Checks the Start screen's language bar. Choosing a culture relabels the screen and its dialog
 * messages, and the format and resolution choices stay as they were. The choice also holds when
 * the window is reopened on the same data.
 */
using System.Linq;
using System.Windows.Forms;
using ClipExtractor.Business.Controls;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// Finds the culture's link by control Name inside the language bar's first child, then
        /// clicks it so LinkClicked is raised. Single throws when no link, or more than one, has
        /// that name.
        /// </summary>
        private static void ChooseLanguage(Start start, string cultureName)
        {
            LinkLabel link = Ui.Run(() => Ui.Get<LanguageBar>(start, "languageBarStart").Controls[0].Controls.OfType<LinkLabel>().Single(l => l.Name == cultureName));
            Ui.Click(link, null);
        }

        /// <summary>
        /// The click is posted because the dialog is modal and would block Run. OK is pressed with
        /// the text box untouched, so the label shows the required-field message, which is read
        /// before the box is closed.
        /// </summary>
        private static string RequiredMessage(Start start)
        {
            Ui.Click(start, "linkLabelSetFileName", true);
            Form box = Ui.WaitForDialog();
            return Ui.Run(delegate
            {
                Ui.Get<Button>(box, "buttonOk").PerformClick();
                string message = Ui.Get<Label>(box, "labelMessage").Text;
                box.Close();
                return message;
            });
        }

        [Fact]
        public void RussianTurnsTheScreenAndItsMessagesRussianAndEnglishTurnsThemBack()
        {
            Ui.Open("", true);
            Start start = Ui.WaitForScreen<Start>();
            Ui.Run(delegate
            {
                // These indexes are not the defaults, so the check after switching language shows
                // that the selections are kept.
                Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex = 6;
                Ui.Get<ComboBox>(start, "comboBoxResolution").SelectedIndex = 1;
            });

            ChooseLanguage(start, "ru");
            Assert.Equal("Адрес страницы видео:", Ui.Text(start, "urlLink"));
            Assert.Equal("Задать имя файла", Ui.Text(start, "linkLabelSetFileName"));
            Assert.Equal("обязательно", RequiredMessage(start));
            Assert.Equal(new[] { 6, 1 }, Ui.Run(() => new[] { Ui.Get<ComboBox>(start, "formatCombo").SelectedIndex, Ui.Get<ComboBox>(start, "comboBoxResolution").SelectedIndex }));

            ChooseLanguage(start, "en");
            Assert.Equal("Video page address:", Ui.Text(start, "urlLink"));
            Assert.Equal("required", RequiredMessage(start));
        }

        [Fact]
        public void TheChosenLanguageIsRestoredAtTheNextStart()
        {
            Ui.Open("", true);
            ChooseLanguage(Ui.WaitForScreen<Start>(), "ru");

            // keepData leaves the data from the first window in place, so the reopened screen must
            // come up in Russian from what was saved.
            Ui.Open("", true, keepData: true);
            Start start = Ui.WaitForScreen<Start>();
            Assert.Equal("Адрес страницы видео:", Ui.Text(start, "urlLink"));
            ChooseLanguage(start, "en");
        }
    }
}
