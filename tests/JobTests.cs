/*
 * Drives TestForm end to end through its controls: each test opens a form, sets configuration
 * boxes, clicks Start, answers through the answer box and Next, then checks the lists, statistics
 * and spoken text. Private controls and fields are reached by name through the Ui helpers, so
 * renaming one in TestForm breaks these tests at run time instead of at compile time. Speech is
 * checked through the console lines SpVoice.Speak writes, each shaped "[voice, volume v, rate r]
 * text". Settings live under the registry key Ui clears before every test, so each test starts
 * from defaults unless it writes the key itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using WindowsApplication2;
using Xunit;

namespace Homework.Tests
{
    public class JobTests : Ui
    {
        // Starts a test of spelling alone, with the example sentence spoken.
        TestForm StartSpelling(string story)
        {
            TestForm form = Open();
            Only(form, "cfgIfSpell");
            Get<CheckBox>(form, "cfgSentence").Checked = true;
            Get<TextBox>(form, "cfgStoryFile").Text = TempStory(story);
            Get<Button>(form, "btnStart").PerformClick();
            return form;
        }

        [Fact]
        public void StartListsVoicesAndPosesDefaultStoryWordsAmongArithmetic()
        {
            TestForm form = Open();
            // The voice list is expected to hold the descriptions GetVoices returns, in the same
            // order.
            Assert.Equal(new[] { "Stand-in Voice One", "Stand-in Voice Two" }, Get<ComboBox>(form, "cfgVoiceList").Items.Cast<string>());
            string story = Text(form, "cfgStoryFile");
            // With no saved settings the story path defaults to story.txt beside the TestForm
            // assembly, joined with a backslash.
            Assert.Equal(Path.GetDirectoryName(typeof(TestForm).Assembly.Location) + "\\story.txt", story);

            Get<Button>(form, "btnStart").PerformClick();
            bool math = false, spell = false;
            // Answers every problem correctly until both an arithmetic and a spelling problem have
            // come up; the 500 cap keeps the loop finite, and the assert below then fails if one
            // type never appeared.
            for (int i = 0; i < 500 && !(math && spell); i++)
            {
                math |= Current(form) is MathProblem;
                if (Current(form) is SpellProblem)
                {
                    spell = true;
                    // Each spelling answer must come from the default story; backslashes become
                    // '/' so the same path also opens where '/' separates folders.
                    Assert.Contains(Current(form).solution, File.ReadAllText(story.Replace('\\', '/')));
                }
                Answer(form, Current(form).solution);
            }
            Assert.True(math && spell);
        }

        [Fact]
        public void ArithmeticTestScoresAnswersIntoHistoryAndErrors()
        {
            TestForm form = Open();
            Only(form, "cfgIfAdd");
            Get<TextBox>(form, "cfgAddMin").Text = "3";
            Get<TextBox>(form, "cfgAddMax").Text = "9";
            Get<Button>(form, "btnStart").PerformClick();
            MathProblem p = (MathProblem)Current(form);
            // Numbers are padded to three columns, so with n1 = 3 and n2 = 9 the label reads "  3
            // +   9 = ".
            Assert.Equal(string.Format("{0,3} + {1,3} = ", p.n1, p.n2), Text(form, "ProblemDef"));
            // The spoken line for an addition ends with "] n1 + n2", the text after the voice,
            // volume and rate prefix.
            Assert.EndsWith(string.Format("] {0} + {1}", p.n1, p.n2), spoken.ToString().Trim());

            // An empty answer is expected to keep the same problem and speak it again, which gives
            // the second matching line.
            Answer(form, "");
            Assert.Same(p, Current(form));
            Assert.Equal(2, spoken.ToString().Split('\n').Count(l => l.TrimEnd().EndsWith("] " + p.n1 + " + " + p.n2)));

            Answer(form, p.solution);
            MathProblem wrong = (MathProblem)Current(form);
            // res + 1 is never right, so this problem must land in the error list.
            Answer(form, (wrong.res + 1).ToString());
            ListView history = Get<ListView>(form, "lstHistory"), errors = Get<ListView>(form, "lstErrors");
            Assert.Equal(2, history.Items.Count);
            // The third column of the first history row holds the answer that was given.
            Assert.Equal(p.solution, history.Items[0].SubItems[2].Text);
            // The error row keeps the missed problem object itself in Tag.
            Assert.Same(wrong, errors.Items.Cast<ListViewItem>().Single().Tag);

            Get<Button>(form, "btnStop").PerformClick();
            // Stopping switches to the statistics tab and swaps which of Start and Next is
            // enabled.
            Assert.Equal("tabStat", Get<TabControl>(form, "tabControl").SelectedTab.Name);
            Assert.True(Get<Button>(form, "btnStart").Enabled);
            Assert.False(Get<Button>(form, "btnNext").Enabled);
        }

        [Fact]
        public void SpellingTestRepeatsMissedWordAndStopsWithEveryAnswerInStats()
        {
            TestForm form = StartSpelling("Seven green frogs sang. Frogs swim");
            // With the sentence option on, the spoken text for a word includes the ". like.  "
            // joiner before its sentence.
            Assert.Contains(". like.  ", spoken.ToString());

            string missed = Current(form).solution;
            Answer(form, "xx");
            int asked = 1;
            // Next is expected to turn off by itself once the story's words run out, which ends
            // this loop.
            while (Get<Button>(form, "btnNext").Enabled)
            {
                Assert.Contains(Current(form).solution, "Seven green frogs sang Frogs swim");
                // Upper-cased answers must be accepted, so checking ignores case.
                Answer(form, Current(form).solution.ToUpper());
                asked++;
            }
            // Six words in the story plus the missed one asked again give 7.
            Assert.Equal(7, asked);
            Assert.Equal("tabStat", Get<TabControl>(form, "tabControl").SelectedTab.Name);
            Assert.Equal("7", Text(form, "statTotal"));
            Assert.Equal("1", Text(form, "statErrors"));
            // Six right out of 7 is about 85.7 percent, shown rounded as 86.
            Assert.Equal("86", Text(form, "statRatio"));
            Assert.Equal(missed, ((Problem)Get<ListView>(form, "lstErrors").Items[0].Tag).solution);
        }

        [Fact]
        public void SpellingLeavesThePoolOnceEveryWordIsDone()
        {
            // "Purple dragons." yields two words; the run is stopped at once and restarted with
            // addition alongside spelling.
            TestForm form = StartSpelling("Purple dragons.");
            Get<Button>(form, "btnStop").PerformClick();
            Get<CheckBox>(form, "cfgIfAdd").Checked = true;
            Get<Button>(form, "btnStart").PerformClick();
            int words = 0;
            // Both words are expected within sixty answers, each exactly once; after that only
            // arithmetic follows, so Next stays enabled.
            for (int i = 0; i < 60; i++)
            {
                words += Current(form) is SpellProblem ? 1 : 0;
                Answer(form, Current(form).solution);
            }
            Assert.Equal(2, words);
            Assert.Empty(Get<ListView>(form, "lstErrors").Items);
            Assert.True(Get<Button>(form, "btnNext").Enabled);

            // Spelling alone stops by itself whatever the ratio box holds.
            Get<Button>(form, "btnStop").PerformClick();
            Only(form, "cfgIfSpell");
            // A ratio that is not a number must not keep a spelling-only run going past its two
            // words.
            Get<TextBox>(form, "cfgSpellRatio").Text = "lots";
            Get<Button>(form, "btnStart").PerformClick();
            Answer(form, Current(form).solution);
            Answer(form, Current(form).solution);
            Assert.False(Get<Button>(form, "btnNext").Enabled);
            Assert.Equal("2", Text(form, "statTotal"));
        }

        [Fact]
        public void StatsShowTotalErrorsAverageAndRatio()
        {
            TestForm form = Open();
            Only(form, "cfgIfMult");
            Get<Button>(form, "btnStart").PerformClick();
            Answer(form, Current(form).solution);
            // "x" is never a product, so it is the one error.
            Answer(form, "x");
            Answer(form, Current(form).solution);
            Assert.Equal("3", Text(form, "statTotal"));
            Assert.Equal("1", Text(form, "statErrors"));
            Assert.Equal("0", Text(form, "statAvg"));
            // Two right out of 3 is about 66.7 percent, shown as 67.
            Assert.Equal("67", Text(form, "statRatio"));
            Assert.Single(Get<ListView>(form, "lstErrors").Items);
        }

        [Fact]
        public void ErrorListExcludesAndSoundsMissedWord()
        {
            TestForm form = StartSpelling("Little brown rabbit jumped fence.");
            string word = Current(form).solution;
            Answer(form, "x");
            Get<Button>(form, "btnStop").PerformClick();

            ListView errors = Get<ListView>(form, "lstErrors");
            // A right-button mouse-up inside the selected row is expected to open the exclude menu
            // for that word.
            errors.Items[0].Selected = true;
            System.Drawing.Rectangle row = errors.Items[0].Bounds;
            Raise(errors, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, row.X + 5, row.Y + 5, 0));
            Assert.True(Get<ContextMenuStrip>(form, "menuExcludeWord").Visible);
            Get<ContextMenuStrip>(form, "menuExcludeWord").Close();

            // Clearing the captured output leaves only the lines spoken from here on to be
            // counted.
            spoken.GetStringBuilder().Clear();
            Get<ToolStripMenuItem>(form, "menuItemSound").PerformClick();
            Raise(errors, "OnDoubleClick", EventArgs.Empty);
            // The Sound item and the double-click each speak the word once with its sentence, the
            // story having only one.
            Assert.Equal(2, spoken.ToString().Split('\n').Count(l => l.Contains("] . " + word + ". like.  Little")));

            Get<ToolStripMenuItem>(form, "menuItemExclude").PerformClick();
            // The exclusion string gains the word with a leading ';'.
            Assert.Equal(";" + word, Get<string>(form, "exclusionWords"));
            Get<Button>(form, "btnStart").PerformClick();
            string asked = "";
            while (Get<Button>(form, "btnNext").Enabled)
            {
                asked += Current(form).solution + " ";
                Answer(form, Current(form).solution);
            }
            Assert.DoesNotContain(word, asked);
            // The story gives five words; with one excluded four are asked, and the missed word is
            // not carried into the new run.
            Assert.Equal(4, asked.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void ExclusionsDialogTakesWordsOffOnOkOnly()
        {
            // Written before Open so the form loads these four exclusions from the registry.
            Registry.CurrentUser.CreateSubKey("Software\\Homework").SetValue("exclusions", "alpha;beta;gamma;delta");
            TestForm form = Open();
            Get<TabControl>(form, "tabControl").SelectTab("tabCfg");
            Button exclusions = Get<Button>(form, "btnExcl");
            string[] listed = null;
            WithModal(exclusions.PerformClick, dlg =>
            {
                ListBox list = (ListBox)dlg.Controls["lstExclusions"];
                listed = list.Items.Cast<string>().ToArray();
                list.SelectedItem = "beta";
                // "Add to test" on beta and a double-click on gamma each take a word off the list;
                // OK then commits what remains.
                Find<Button>(dlg, b => b.Text == "Add to test").PerformClick();
                list.SelectedItem = "gamma";
                // A click count of 2 makes this mouse-up stand for a double-click.
                Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                Find<Button>(dlg, b => b.Text == "OK").PerformClick();
            });
            Assert.Equal(new[] { "alpha", "beta", "gamma", "delta" }, listed);
            // The committed string joins the kept words with ';' and no leading separator.
            Assert.Equal("alpha;delta", Get<string>(form, "exclusionWords"));

            WithModal(exclusions.PerformClick, dlg =>
            {
                ((ListBox)dlg.Controls["lstExclusions"]).Items.Clear();
                // Cancel must discard the cleared list.
                Find<Button>(dlg, b => b.Text == "Cancel").PerformClick();
            });
            Assert.Equal("alpha;delta", Get<string>(form, "exclusionWords"));

            WithModal(exclusions.PerformClick, dlg =>
            {
                ((ListBox)dlg.Controls["lstExclusions"]).Items.Clear();
                // ProcessDialogKey is protected, so Escape is sent through Raise; closing this way
                // must also discard the change.
                Raise(dlg, "ProcessDialogKey", Keys.Escape);
            });
            Assert.Equal("alpha;delta", Get<string>(form, "exclusionWords"));
        }

        [Fact]
        public void SpeechSettingsApplyToWhatIsSpokenNext()
        {
            TestForm form = Open();
            Only(form, "cfgIfAdd");
            Get<ComboBox>(form, "cfgVoiceList").SelectedIndex = 1;
            TrackBar volume = Get<TrackBar>(form, "cfgVolume"), rate = Get<TrackBar>(form, "cfgRate");
            volume.Value = 30;
            // Setting Value does not raise Scroll, so OnScroll is called to run the form's
            // handlers as a drag would.
            Raise(volume, "OnScroll", EventArgs.Empty);
            rate.Value = -4;
            Raise(rate, "OnScroll", EventArgs.Empty);
            Get<Button>(form, "btnStart").PerformClick();
            // The first problem's speech must use the second voice with the new volume and rate.
            Assert.StartsWith("[Stand-in Voice Two, volume 30, rate -4] ", spoken.ToString());
        }

        [Fact]
        public void StoryFileIsPickedWithTheOpenFileDialog()
        {
            TestForm form = Open();
            string story = TempStory("Seven green frogs.");
            Get<TabControl>(form, "tabControl").SelectTab("tabCfg");
            WithModal(Get<Button>(form, "cfgMoreFile").PerformClick, dlg =>
            {
                // The editable combo box of the open dialog takes the file name; "&" is stripped
                // because the button text may carry a mnemonic marker.
                Find<ComboBox>(dlg, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = story;
                Find<Button>(dlg, b => b.Text.Replace("&", "") == "Open").PerformClick();
            });
            Assert.Equal(story, Text(form, "cfgStoryFile"));
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndLoadedAtNextStart()
        {
            TestForm form = Open();
            string story = TempStory("Seven green frogs.");
            Get<ComboBox>(form, "cfgVoiceList").SelectedIndex = 1;
            // Here the track bars change without OnScroll, yet their values must still be saved.
            Get<TrackBar>(form, "cfgVolume").Value = 70;
            Get<TrackBar>(form, "cfgRate").Value = 3;
            Get<TextBox>(form, "cfgDivMax").Text = "12";
            Get<TextBox>(form, "cfgStoryFile").Text = story;
            Get<CheckBox>(form, "cfgIfSub").Checked = false;
            Get<CheckBox>(form, "cfgSentence").Checked = true;
            // Closing the form is what writes the settings to the registry key.
            form.Close();

            form = Open();
            Assert.Equal(1, Get<ComboBox>(form, "cfgVoiceList").SelectedIndex);
            Assert.Equal(70, Get<TrackBar>(form, "cfgVolume").Value);
            Assert.Equal(3, Get<TrackBar>(form, "cfgRate").Value);
            Assert.Equal("12", Text(form, "cfgDivMax"));
            Assert.Equal(story, Text(form, "cfgStoryFile"));
            Assert.False(Get<CheckBox>(form, "cfgIfSub").Checked);
            Assert.True(Get<CheckBox>(form, "cfgSentence").Checked);
            // Addition was never touched, so its default checked state comes back.
            Assert.True(Get<CheckBox>(form, "cfgIfAdd").Checked);
            spoken.GetStringBuilder().Clear();
            Only(form, "cfgIfAdd");
            Get<Button>(form, "btnStart").PerformClick();
            // At the next start the restored voice, volume and rate drive speech without any
            // scroll event.
            Assert.StartsWith("[Stand-in Voice Two, volume 70, rate 3] ", spoken.ToString());
        }

        [Fact]
        public void BadConfigurationShowsMessageAndKeepsHistory()
        {
            TestForm form = Open();
            Only(form, "cfgIfAdd");
            Get<Button>(form, "btnStart").PerformClick();
            Answer(form, Current(form).solution);
            Get<Button>(form, "btnStop").PerformClick();

            // A story path that cannot be read makes Start show a message box instead of a test.
            Get<TextBox>(form, "cfgStoryFile").Text = "/nonexistent/story.txt";
            string message = null;
            WithModal(Get<Button>(form, "btnStart").PerformClick, box =>
            {
                // msgbox_text is a private field of the message box form, read through Get.
                message = Get<string>(box, "msgbox_text");
                box.Close();
            });
            Assert.StartsWith("There seems to be a problem with configuration.", message);
            Assert.Equal("tabCfg", Get<TabControl>(form, "tabControl").SelectedTab.Name);
            // The history from the earlier run must survive the failed start.
            Assert.Single(Get<ListView>(form, "lstHistory").Items);
            Assert.True(Get<Button>(form, "btnStart").Enabled);
        }
    }
}
