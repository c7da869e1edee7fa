/*
 * Tests the quiz bank parser and the quiz form with xUnit. FormTests builds the form against the
 * bank copied beside the test program, reads its private controls by reflection and drives them
 * with PerformClick. It checks counters, navigation, stored answers, grading and the submit
 * warning. FileManagerTests writes a small three-block bank to a fresh temporary folder, makes
 * that folder the working directory and checks the parsed fields block by block. Both classes set
 * the working directory before constructing anything, because the bank is opened by a relative
 * name.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Tests change the working directory, where FileManager looks for the quiz bank.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsoleApplication5.Tests
{
    public class FormTests
    {
        // The build copies the shipped bank beside the program.
        static readonly string shippedBank = System.AppDomain.CurrentDomain.BaseDirectory;

        // Creates the form as Program does and shows it, so its buttons answer PerformClick.
        static MyForm Open()
        {
            // This must come before the form is built, because FileManager resolves the bank name
            // against the working directory when it is constructed.
            Directory.SetCurrentDirectory(shippedBank);
            MyForm form = new MyForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// Reads a private instance field by name. GetField returns null for a missing or renamed
        /// field, so a rename shows up as a NullReferenceException rather than an assertion
        /// failure; the cast throws if the field is not a T.
        /// </summary>
        static T Get<T>(MyForm form, string name)
        {
            return (T)typeof(MyForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static string Text(MyForm form, string name) => Get<Control>(form, name).Text;
        static bool Shown(MyForm form, string name) => Get<Control>(form, name).Visible;
        static void Press(MyForm form, string name) => Get<Button>(form, name).PerformClick();
        /// <summary>
        /// Builds the radio button name from the number, so 3 clicks btnAnswer3.
        /// </summary>
        static void Choose(MyForm form, int answer) => Get<RadioButton>(form, "btnAnswer" + answer).PerformClick();

        [Fact]
        public void StartOpensOnTheWelcomePage()
        {
            using (MyForm form = Open())
            {
                // Before Begin no question is shown: both counters read zero of four, and every
                // navigation and answer button except Begin is hidden.
                Assert.Equal("0 out of 4", Text(form, "lblQuestionCounter"));
                Assert.Equal("0 out of 4", Text(form, "lblAnswerCounter"));
                Assert.Equal("Begin", Text(form, "btnNext"));
                Assert.False(Shown(form, "btnBack"));
                Assert.False(Shown(form, "btnSubmit"));
                Assert.False(Shown(form, "btnAnswer1"));
            }
        }

        [Fact]
        public void PageShowsTheQuestionFromTheBank()
        {
            using (MyForm form = Open())
            {
                Press(form, "btnNext");
                // One press of Begin shows the first question. Each label is compared with its
                // exact text, prefixes and spacing included, as the shipped bank yields it.
                Assert.Equal(new[] { "Q1", "AB-101", "Gauges" }, new[] { Text(form, "lblQuestionName1Answer"), Text(form, "lblQuestionName2Answer"), Text(form, "lblQuestionName3Answer") });
                Assert.Equal("gauge.png", Text(form, "lblPictureAnswer"));
                Assert.Equal("q1.wav", Text(form, "lblSpeechAnswer"));
                Assert.Equal("2", Text(form, "lblDifficultyAnswer"));
                Assert.Equal("A", Text(form, "lblFlagsAnswer"));
                Assert.Equal("Incompatiblities:  Q3", Text(form, "lblIncompatibilities"));
                Assert.Equal("Legal Reference: 49 CFR 393.51", Text(form, "lblLegalRef"));
                Assert.Equal("Manual Reference: Manual 5.2", Text(form, "lblManualRef"));
                Assert.Equal("Effective Date: 2020-01-01", Text(form, "lblEffectiveDate"));
                Assert.Equal("Ineffective Date: 2030-12-31", Text(form, "lblIneffectiveDate"));
                Assert.Equal("What does the low air pressure warning tell the driver?", Text(form, "lblQuestionText"));
                Assert.Equal("Air pressure in a service tank has fallen below about 60 psi.", Text(form, "lblAnswer2"));
                Assert.Equal("The air dryer needs to be drained.", Text(form, "lblAnswer4"));
                // This question has four answers, so only four answer buttons are visible.
                Assert.True(Shown(form, "btnAnswer4"));
                Assert.False(Shown(form, "btnAnswer5"));
                Assert.Equal("The warning comes on before the spring brakes apply, so the driver can stop safely.", Text(form, "lblDescription"));
            }
        }

        [Fact]
        public void BeginNextAndBackMoveThroughTheQuestions()
        {
            using (MyForm form = Open())
            {
                Press(form, "btnNext");
                Assert.Equal("1 out of 4", Text(form, "lblQuestionCounter"));
                // Back is hidden on the first question and Next on the fourth, which is the last.
                Assert.False(Shown(form, "btnBack"));
                Press(form, "btnNext");
                Assert.Equal("2 out of 4", Text(form, "lblQuestionCounter"));
                Assert.True(Shown(form, "btnBack"));
                Press(form, "btnNext");
                Press(form, "btnNext");
                Assert.Equal("4 out of 4", Text(form, "lblQuestionCounter"));
                Assert.False(Shown(form, "btnNext"));
                Press(form, "btnBack");
                Assert.Equal("3 out of 4", Text(form, "lblQuestionCounter"));
                Assert.True(Shown(form, "btnNext"));
                Press(form, "btnBack");
                Press(form, "btnBack");
                Assert.Equal("1 out of 4", Text(form, "lblQuestionCounter"));
                Assert.False(Shown(form, "btnBack"));
            }
        }

        [Fact]
        public void AnswerIsStoredCountedAndShownAgain()
        {
            using (MyForm form = Open())
            {
                Press(form, "btnNext");
                Choose(form, 3);
                // The first question page corresponds to QuestionBlocks[1]. Choosing an answer
                // writes its number there and raises the answered count at once.
                Assert.Equal(3, form.fileManager.QuestionBlocks[1].Answer);
                Assert.Equal("1 out of 4", Text(form, "lblAnswerCounter"));
                Press(form, "btnNext");
                // The next question shows no choice, and going back restores the stored one.
                Assert.False(Get<RadioButton>(form, "btnAnswer3").Checked);
                Press(form, "btnBack");
                Assert.True(Get<RadioButton>(form, "btnAnswer3").Checked);
            }
        }

        [Fact]
        public void SubmitGradesTheAnswersGiven()
        {
            using (MyForm form = Open())
            {
                Press(form, "btnNext");
                // Gives one answer per page; three of these four choices match the bank's marked
                // answers, as the expected message shows.
                foreach (int answer in new[] { 2, 2, 5, 4 })
                {
                    Choose(form, answer);
                    Press(form, "btnNext");
                }
                Press(form, "btnSubmit");
                Assert.True(Shown(form, "lblCongratulations"));
                Assert.Equal("Congratulations! You answered 3 out of 4 questions correctly", Text(form, "lblCongratulations"));
                // Grading disables the answer buttons.
                Assert.False(Get<RadioButton>(form, "btnAnswer1").Enabled);
            }
        }

        [Fact]
        public void WarningButtonsCloseItOrGradeAnyway()
        {
            using (MyForm form = Open())
            {
                Press(form, "btnNext");
                Choose(form, 2);
                Press(form, "btnSubmit");
                // Submitting with only one of four questions answered shows the warning instead of
                // grading.
                Assert.True(Shown(form, "lblWarningSubmit"));
                foreach (string name in new[] { "btnSubmitAnyway", "btnGoBack" })
                {
                    Button button = Get<Button>(form, name);
                    // GetChildAtPoint returns the topmost control at the button's centre, so this
                    // checks that no other control covers either warning button.
                    Point centre = new Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
                    Assert.Same(button, form.GetChildAtPoint(centre));
                }
                Press(form, "btnGoBack");
                Assert.False(Shown(form, "lblWarningSubmit"));
                // Go back hides the warning and keeps the answer already given.
                Assert.Equal(2, form.fileManager.QuestionBlocks[1].Answer);
                Press(form, "btnSubmit");
                Press(form, "btnSubmitAnyway");
                // Submit anyway grades at once; only the one answered question counts, giving 1
                // out of 4.
                Assert.Equal("Congratulations! You answered 1 out of 4 questions correctly", Text(form, "lblCongratulations"));
            }
        }

        [Fact]
        public void PageFollowsTheNewSize()
        {
            using (MyForm form = Open())
            {
                form.Width = 800;
                // After widening the form to 800, Submit's left edge is expected at 800 - 100 -
                // 14, that is 686, so the layout must follow a resize.
                Assert.Equal(800 - 100 - 14, Get<Button>(form, "btnSubmit").Left);
            }
        }
    }

    public class FileManagerTests
    {
        /// <summary>
        /// Three blocks separated by blank lines. The first has five answers with the fifth
        /// starred, a quoted legal reference with spaces and an unquoted manual reference. The
        /// second has no speech and no exclusions, two answers followed by blank answer lines, and
        /// a quoted manual reference.
        /// </summary>
        const string bank = @"#ver 1
Q1 N2 N3
speeches/s1.wav pictures/p1.png
3AB Q2 Q3 ""%49 CFR 393.51"" %Manual5.2
2020-01-01 2030-12-31
Question one
a
b
c
d
*e
Description one

Q2 M2 M3
pictures/p2.png
1 %49CFR396 ""%Manual 6""
2021-01-01 2031-12-31
Question two
*a
b




Description two

Q3 M3
speeches/s3.wav pictures/
2 Q1 %49CFR396
2022-01-01
Question three
*a




Description three
";

        [Fact]
        public void BankLoadsAsWritten()
        {
            // A random folder keeps this bank apart from the shipped one and from earlier runs.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Quiz Bank.txt"), bank);
            // Set before construction, because FileManager opens the bank by a relative name.
            Directory.SetCurrentDirectory(folder);
            FileManager fileManager = new FileManager();

            Assert.Equal(3, fileManager.QuestionBlocks.Count);
            QuestionBlock five = fileManager.QuestionBlocks[0];
            // The asterisk on the fifth answer sets Correct and is removed from the text.
            Assert.Equal(5, five.Correct);
            Assert.Equal("e", five.AnswerText5);
            Assert.Equal("Description one", five.DescriptionText);
            Assert.Equal("p1.png", five.Picture);
            Assert.Equal("s1.wav", five.Speech);
            Assert.Equal("3", five.Difficulty);
            // The digits of the first token give the difficulty, and the other characters give the
            // flags.
            Assert.Equal("AB", five.Flags);
            Assert.Equal(new[] { "Q2", "Q3" }, five.Incompatibilities);
            // The quotes keep the spaces inside the legal reference.
            Assert.Equal("49 CFR 393.51", five.LegalReference);
            Assert.Equal("Manual5.2", five.ManualReference);

            QuestionBlock next = fileManager.QuestionBlocks[1];
            Assert.Equal(new[] { "Q2", "M2", "M3" }, new[] { next.QuestionName1, next.QuestionName2, next.QuestionName3 });
            Assert.Equal("p2.png", next.Picture);
            // The first token "1" has no letters, and the percent sign follows it directly, so
            // there are no flags and no exclusions.
            Assert.Equal("", next.Flags);
            Assert.Empty(next.Incompatibilities);
            Assert.Equal("49CFR396", next.LegalReference);
            // Quotes around the manual reference keep its space.
            Assert.Equal("Manual 6", next.ManualReference);
            Assert.Equal(1, next.Correct);
            // The description is found after the blank answer lines are passed over.
            Assert.Equal("Description two", next.DescriptionText);
            Assert.Equal("2031-12-31", next.IneffectiveDate);

            // Two names, a picture folder ending the line, an unquoted legal reference after an
            // exclusion and ending the line, and no ineffective date.
            QuestionBlock last = fileManager.QuestionBlocks[2];
            Assert.Equal(new[] { "Q3", "M3", "" }, new[] { last.QuestionName1, last.QuestionName2, last.QuestionName3 });
            Assert.Equal("", last.Picture);
            Assert.Equal(new[] { "Q1" }, last.Incompatibilities);
            Assert.Equal("49CFR396", last.LegalReference);
            Assert.Equal("2022-01-01", last.EffectiveDate);
            Assert.Equal("", last.IneffectiveDate);
            Assert.Equal("Description three", last.DescriptionText);
        }
    }
}
