/*
 * Runs a multiple-choice test in one Windows Forms window, using the QuestionBlocks list of a
 * FileManager. The constructor creates, places and wires every control once. Then
 * updateQuestionBlock refills and re-lays the shared controls for the block at
 * currentQuestionBlock; it runs again after each resize, each answer click and each Next or Back
 * that moves. Block 0 is a welcome page, so the counters and totals use QuestionBlocks.Count - 1
 * as the number of questions. Answers are stored on the blocks, and Submit either grades at once
 * or first shows a warning overlay whose buttons grade or dismiss.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ConsoleApplication5
{
    /// <summary>
    /// Keeps every control as a field so updateQuestionBlock can move and refill them on each
    /// refresh. currentQuestionBlock is the only navigation state and starts at 0, the welcome
    /// block.
    /// </summary>
    public class MyForm : Form
    {
        /// <summary>
        /// One fill colour shared by the bars, counters, info labels, buttons and overlays, both in
        /// the constructor and on every refresh.
        /// </summary>
        private Color BarColor = Color.MediumAquamarine;
        private Label lblQuestionName1 = new Label ();
        private Label lblQuestionName1Answer = new Label ();
        private Label lblQuestionName2 = new Label ();
        private Label lblQuestionName2Answer = new Label ();
        private Label lblQuestionName3 = new Label ();
        private Label lblQuestionName3Answer = new Label ();
        private Label pictureLabel = new Label ();
        private Label lblPictureAnswer = new Label ();
        private Button btnSpeech = new Button ();
        private Label lblSpeech = new Label ();
        private Label lblSpeechAnswer = new Label ();
        private Label lblDifficulty = new Label ();
        private Label lblDifficultyAnswer = new Label ();
        private Label lblFlags = new Label ();
        private Label lblFlagsAnswer = new Label ();
        private Label lblIncompatibilities = new Label ();
        private Label lblIncompatibilitiesAnswer = new Label ();
        private Label lblEffectiveDate = new Label ();
        private Label lblEffectiveDateAnswer = new Label ();
        private Label lblIneffectiveDate = new Label ();
        private Label lblIneffectiveDateAnswer = new Label ();
        private Label lblLegalRef = new Label ();
        private Label lblManualRef = new Label ();

        /// <summary>
        /// Decorative strips. The top and bottom bars get their size and are added in
        /// updateQuestionBlock; the side pieces are built in the constructor.
        /// </summary>
        private Label lblTopBar = new Label ();
        private Label lblBottomBar = new Label ();
        private Label lblSideBar = new Label ();
        private Label lblSideBorder = new Label ();
        private Label lblSideBorder2 = new Label ();

        /// <summary>
        /// Each counter pairs a caption label with a value label in the sidebar, stacked as set up
        /// in the constructor.
        /// </summary>
        private Label lblQuestionCounter = new Label ();
        private Label lblQuestionCounterLabel = new Label ();
        private Label lblAnswerCounter = new Label ();
        private Label lblAnswerCounterLabel = new Label ();

        /// <summary>
        /// The result panel plus two slightly larger labels behind it, which together draw a
        /// two-colour frame around it.
        /// </summary>
        private Label lblCongratulations = new Label ();
        private Label lblCongratulationsBorder1 = new Label ();
        private Label lblCongratulationsBorder2 = new Label ();

        /// <summary>
        /// A centred overlay with two buttons, shown when Submit is pressed before every question
        /// has an answer.
        /// </summary>
        private Label lblWarningSubmit = new Label ();
        private Button btnSubmitAnyway = new Button ();
        private Button btnGoBack = new Button ();

        //Test
        private Label lblQuestionText = new Label ();
        private Label lblHints = new Label ();
        private RadioButton btnAnswer1 = new RadioButton ();
        private Label lblAnswer1 = new Label ();
        private RadioButton btnAnswer2 = new RadioButton ();
        private Label lblAnswer2 = new Label ();
        private RadioButton btnAnswer3 = new RadioButton ();
        private Label lblAnswer3 = new Label ();
        private RadioButton btnAnswer4 = new RadioButton ();
        private Label lblAnswer4 = new Label ();
        private RadioButton btnAnswer5 = new RadioButton ();
        private Label lblAnswer5 = new Label ();
        private Label lblDescription = new Label ();
        private Button btnBack = new Button ();
        private Button btnNext = new Button ();
        private Button btnSubmit = new Button ();
        /// <summary>
        /// Created in the constructor and read by every handler. Its QuestionBlocks list must hold
        /// at least the welcome block, because block 0 is read before any control is built.
        /// </summary>
        public FileManager fileManager;

        private Button btnClose = new Button ();
        private Button btnTryAgain = new Button ();
        /// <summary>
        /// Index into fileManager.QuestionBlocks of the block on screen. Next stops it at Count -
        /// 1, and Back never takes it below 1.
        /// </summary>
        private int currentQuestionBlock;

        /// <summary>
        /// Re-lays the form from its current Width and Height and fills the shared controls from
        /// questionBlock. It also decides which navigation buttons and hints show, and it hides the
        /// submit warning, so any refresh dismisses that overlay. Several steps read a Right or Top
        /// computed a few lines earlier, so the order of the blocks below matters.
        /// </summary>
        private void updateQuestionBlock (QuestionBlock questionBlock)
        {
            lblWarningSubmit.Visible = false;
            btnSubmitAnyway.Visible = false;
            btnGoBack.Visible = false;

            // Each radio button follows the stored Answer rather than the last click. Answer 0, or
            // any value outside 1 to 5, leaves all five unchecked.
            if (questionBlock.Answer == 1)
            {
                btnAnswer1.Checked = true;
            }
            else
            {
                btnAnswer1.Checked = false;
            }
            if (questionBlock.Answer == 2)
            {
                btnAnswer2.Checked = true;
            }
            else
            {
                btnAnswer2.Checked = false;
            }
            if (questionBlock.Answer == 3)
            {
                btnAnswer3.Checked = true;
            }
            else
            {
                btnAnswer3.Checked = false;
           	}
            if (questionBlock.Answer == 4)
            {
				btnAnswer4.Checked = true;
            }
            else
            {
                btnAnswer4.Checked = false;
            }
            if (questionBlock.Answer == 5)
            {
                btnAnswer5.Checked = true;
            }
            else
            {
                btnAnswer5.Checked = false;
            }

            // Local layout values for this pass. QuestionLeft here is a 10-pixel margin, not the
            // 80-pixel sidebar width the constructor uses under the same name.
            int DistanceFromRightWall = 100;
            int QuestionLeft = 10;
            int DistanceBetweenElements = 5;

            int ButtonWidth = 20;

            int numDone = 0;


            //Place the elements
            int height = 100;

            //TopBar
            lblTopBar.Top = 0;
            lblTopBar.Left = 0;
            // The bar spans the current width, so a resize stretches it on the next call.
            lblTopBar.Width = this.Width;

			//Submit button
			btnSubmit.Width = 100;
			btnSubmit.Height = 100;
			// With a 600-wide form, Left is 600 - 100 - 14 = 486. This puts the 100 by 100 button
			// in the top-right of the 100-high top bar; its Top of 0 comes from the constructor.
			btnSubmit.Left = this.Width - btnSubmit.Width - 14;

            // These heights follow the form height, so the side pieces reach the bottom after a
            // resize.
            lblSideBorder.Height = this.Height;
            lblSideBorder2.Height = this.Height;
            lblSideBar.Height = this.Height;

            lblTopBar.Enabled = false;
            lblTopBar.BackColor = BarColor;
            // On the first call, made at the end of the constructor, the bar is added after every
            // other control. It therefore lies behind the labels drawn on it.
            this.Controls.Add (lblTopBar);

            lblTopBar.Height = height;

            lblBottomBar.Top = (this.Height - btnNext.Width - 38);
            lblBottomBar.Left = 0;
            lblBottomBar.Width = this.Width;

			lblBottomBar.Enabled = false;
			lblBottomBar.BackColor = BarColor;
            this.Controls.Add (lblBottomBar);

            lblBottomBar.Height = btnNext.Width;

            //Assign info into the labels created before
            lblQuestionName1Answer.Text = questionBlock.QuestionName1;
            lblQuestionName1Answer.BackColor = BarColor;
            lblQuestionName1Answer.ForeColor = Color.White;
            // The three name labels are chained by Right with no gap. This replaces the
            // smallOffset gaps the constructor gave them, and the chain relies on the widths of 45
            // and 60 set there.
            lblQuestionName1Answer.Left = lblQuestionName1.Right;

            lblQuestionName2Answer.Text = questionBlock.QuestionName2;
            lblQuestionName2Answer.Left = lblQuestionName1Answer.Right;
            lblQuestionName3Answer.Left = lblQuestionName2Answer.Right;

            lblQuestionName2Answer.BackColor = BarColor;
            lblQuestionName2Answer.ForeColor = Color.White;

            lblQuestionName3Answer.Text = questionBlock.QuestionName3;
            lblQuestionName3Answer.ForeColor = Color.White;
            lblQuestionName3Answer.BackColor = BarColor;

            lblPictureAnswer.Text = questionBlock.Picture;
            lblPictureAnswer.BackColor = BarColor;
            lblPictureAnswer.ForeColor = Color.White;

            // Each caption's Width is set before its answer label reads Right, so the answer
            // starts right after the new width. Swapping the two lines would place it using the
            // old width.
            pictureLabel.Width = 80;
            lblPictureAnswer.Left = pictureLabel.Right;

            lblSpeechAnswer.Text = questionBlock.Speech;
            lblSpeech.Width = 80;
            lblSpeechAnswer.Left = lblSpeech.Right;
            lblSpeechAnswer.BackColor = BarColor;

            lblDifficulty.Width = 58;
            lblDifficultyAnswer.Left = lblDifficulty.Right;
            lblDifficultyAnswer.Text = questionBlock.Difficulty;
            lblDifficultyAnswer.BackColor = BarColor;

            lblFlags.Width = 40;
            lblFlagsAnswer.Left = lblFlags.Right;
            // Flags is read for its Length, so it must not be null; an empty string shows None.
            if(questionBlock.Flags.Length > 0)
            {
                lblFlagsAnswer.Text = questionBlock.Flags;
            }
            else
            {
                lblFlagsAnswer.Text = "None";
            }

            lblEffectiveDateAnswer.Text = questionBlock.EffectiveDate;
            lblIneffectiveDateAnswer.Text = questionBlock.IneffectiveDate;

            //Place the buttons
            btnAnswer1.Width = ButtonWidth;
            btnAnswer2.Width = ButtonWidth;
            btnAnswer3.Width = ButtonWidth;
            btnAnswer4.Width = ButtonWidth;
            btnAnswer5.Width = ButtonWidth;

            //Place the question text 10 below the top bar
            lblQuestionText.Top = lblTopBar.Height + 10;
            lblQuestionText.Width = this.Width - QuestionLeft - DistanceFromRightWall;
            lblQuestionText.Text = questionBlock.QuestionText;
            lblQuestionText.Height = 35;

            //Place each answer below the last
            lblAnswer1.Text = questionBlock.AnswerText1;
			lblAnswer1.Left = btnAnswer1.Right;
			// All five answer widths use btnAnswer1.Right. This holds because every radio button
			// gets the same Left in the constructor: Left 90 gives Right 110, and a 600-wide form
			// gives 600 - 110 - 100 = 390. Each Top follows the previous label's Bottom plus 5, so
			// the stack follows the labels' heights.
			lblAnswer1.Width = this.Width - btnAnswer1.Right - DistanceFromRightWall;
			lblAnswer1.Top = lblQuestionText.Bottom + DistanceBetweenElements;

			lblAnswer2.Text = questionBlock.AnswerText2;
			lblAnswer2.Left = btnAnswer2.Right;
			lblAnswer2.Width = this.Width - btnAnswer1.Right - DistanceFromRightWall;
			lblAnswer2.Top = lblAnswer1.Bottom + DistanceBetweenElements;

			lblAnswer3.Text = questionBlock.AnswerText3;
			lblAnswer3.Width = this.Width - btnAnswer1.Right - DistanceFromRightWall;
			lblAnswer3.Top = lblAnswer2.Bottom + DistanceBetweenElements;
			lblAnswer3.Left = btnAnswer3.Right;

			lblAnswer4.Text = questionBlock.AnswerText4;
			lblAnswer4.Top = lblAnswer3.Bottom + DistanceBetweenElements;
			lblAnswer4.Width = this.Width - btnAnswer1.Right - DistanceFromRightWall;
			lblAnswer4.Left = btnAnswer4.Right;

			lblAnswer5.Text = questionBlock.AnswerText5;
			lblAnswer5.Top = lblAnswer4.Bottom + DistanceBetweenElements;
			lblAnswer5.Width = this.Width - btnAnswer1.Right - DistanceFromRightWall;
			lblAnswer5.Left = btnAnswer5.Right;

            lblDescription.Text = questionBlock.QuestionText;
            lblDescription.Top = lblAnswer5.Bottom + DistanceBetweenElements;
			lblDescription.Width = this.Width - QuestionLeft - DistanceFromRightWall;

			// Each radio button copies its label's Top, so these lines must run after the labels
			// are stacked.
			btnAnswer1.Top = lblAnswer1.Top;
			btnAnswer2.Top = lblAnswer2.Top;
			btnAnswer3.Top = lblAnswer3.Top;
			btnAnswer4.Top = lblAnswer4.Top;
			btnAnswer5.Top = lblAnswer5.Top;

            // Both buttons become square and sit 38 above the bottom edge, with Back directly left
            // of Next. At width 600 with 75-wide buttons, Next's Left is 511 and Back's is 436.
            btnNext.Height = btnNext.Width;
            btnBack.Height = btnBack.Width;
            btnNext.Top = (this.Height - btnNext.Height - 38);
			btnNext.Left = (this.Width - btnNext.Width - 14);
            btnBack.Top = (this.Height - btnBack.Height - 38);
			btnBack.Left = (this.Width - btnNext.Width - btnBack.Width - 14);

            btnNext.BackColor = BarColor;
            btnNext.ForeColor = Color.White;
            float fontSize = 12;
            btnNext.Font = new Font ("Arial", fontSize);
            btnBack.BackColor = BarColor;
            btnBack.ForeColor = Color.White;
            btnBack.Font = new Font ("Arial", fontSize);

            // A blank answer text hides its radio button, so a question with three filled answers
            // offers only three choices. Each AnswerText must be non-null for its Length to be
            // read.
            if (questionBlock.AnswerText1.Length != 0)
            {
                btnAnswer1.Visible = true;
            }
            else
            {
                btnAnswer1.Visible = false;
            }
            if (questionBlock.AnswerText2.Length != 0)
            {
                btnAnswer2.Visible = true;
            }
            else
            {
                btnAnswer2.Visible = false;
            }
            if (questionBlock.AnswerText3.Length != 0)
            {
                btnAnswer3.Visible = true;
            }
            else
            {
                btnAnswer3.Visible = false;
            }
            if (questionBlock.AnswerText4.Length != 0)
            {
                btnAnswer4.Visible = true;
            }
            else
            {
                btnAnswer4.Visible = false;
            }
            if (questionBlock.AnswerText5.Length != 0)
            {
                btnAnswer5.Visible = true;
            }
            else
            {
                btnAnswer5.Visible = false;
            }

            // References sit 5 pixels into the bottom bar, each 180 wide, with the manual
            // reference directly right of the legal one.
            lblLegalRef.Top = lblBottomBar.Top + DistanceBetweenElements;
            lblLegalRef.Text = "Legal Reference: " + questionBlock.LegalReference;
            lblLegalRef.Width = 180;

            lblManualRef.Top = lblBottomBar.Top + DistanceBetweenElements;
            lblManualRef.Width = 180;
            lblManualRef.Left = lblLegalRef.Right;
            lblManualRef.Text = "Manual Reference: " + questionBlock.ManualReference;

            // The date row sits under the references in the same two columns. The
            // incompatibilities row below spans both, 180 + 180 = 360 wide.
            lblEffectiveDate.Top = lblLegalRef.Bottom;
            lblEffectiveDate.Width = lblLegalRef.Width;
            lblEffectiveDate.Left = lblLegalRef.Left;
            lblEffectiveDate.ForeColor = Color.White;
            lblEffectiveDate.BackColor = BarColor;
            lblEffectiveDate.Text = "Effective Date: " + questionBlock.EffectiveDate;

            lblIneffectiveDate.Top = lblLegalRef.Bottom;
            lblIneffectiveDate.Width = lblManualRef.Width;
            lblIneffectiveDate.Left = lblManualRef.Left;
            lblIneffectiveDate.ForeColor = Color.White;
            lblIneffectiveDate.BackColor = BarColor;
            lblIneffectiveDate.Text = "Ineffective Date: " + questionBlock.IneffectiveDate;

            lblIncompatibilities.Top = lblEffectiveDate.Bottom;
            lblIncompatibilities.Left = lblLegalRef.Left;
            lblIncompatibilities.Width = lblManualRef.Width + lblLegalRef.Width;
            lblIncompatibilities.ForeColor = Color.White;
            lblIncompatibilities.BackColor = BarColor;
            lblIncompatibilities.Text = "Incompatiblities:";
            // An empty list appends " None". Otherwise each entry is appended after two spaces, so
            // entries A and B give the caption followed by "  A  B".
            if (questionBlock.Incompatibilities.Count == 0)
            {
                lblIncompatibilities.Text += " None";
            }
            else
            {
                for (int i = 0; i < questionBlock.Incompatibilities.Count; ++i)
                {
                    lblIncompatibilities.Text += "  " + questionBlock.Incompatibilities[i];
                }
            }

            // This assignment is the description text that stays on screen.
            lblDescription.Text = questionBlock.DescriptionText;
            lblQuestionCounter.Font = new Font ("Arial", (fontSize - 2));
            // The welcome block shows "0 out of N", where N = Count - 1 is the number of question
            // blocks.
            lblQuestionCounter.Text = (currentQuestionBlock).ToString () + " out of " + (fileManager.QuestionBlocks.Count - 1).ToString ();

            lblQuestionCounterLabel.Font = new Font ("Arial", (fontSize - 2));
            lblQuestionCounterLabel.Text = "Question";

            //Check how many questions were answered
            for (int i = 0; i < fileManager.QuestionBlocks.Count; ++i)
            {
                // Counts every block with a nonzero Answer, the welcome block included; 0 means
                // unanswered.
                QuestionBlock questionBlock2 = fileManager.QuestionBlocks[i];
                if (questionBlock2.Answer != 0)
                {
                    numDone++;
                }
            }
            lblAnswerCounter.Font = new Font ("Arial", (fontSize - 2));
            lblAnswerCounter.Text = (numDone).ToString () + " out of " + (fileManager.QuestionBlocks.Count - 1).ToString ();

            lblAnswerCounterLabel.Font = new Font ("Arial", (fontSize - 2));
            lblAnswerCounterLabel.Text = "Answered";

            lblHints.Height = 40;
            // Places the 40-high hint two hint-heights above Next, for example 487 - 80 = 407.
            // This relies on btnNext.Top having been set earlier in this method.
            lblHints.Top = btnNext.Top - lblHints.Height - lblHints.Height;
            lblHints.Width = this.Width - btnAnswer1.Right - DistanceFromRightWall;
            lblHints.Left = lblQuestionText.Left;
            // With Count 4, three answered blocks give the finished message. Fewer give the
            // instruction to pick an answer and press Next.
            if (currentQuestionBlock >= 1)
            {
                if (numDone == fileManager.QuestionBlocks.Count - 1)
                {
                    lblHints.Text = "You have answered all of the questions. Hit 'Submit Answers For Grading' to check your answers.";
                }
                else
                {
                    lblHints.Text = "Select the correct answer above, and hit 'Next' to continue to the next question.";
                }
                // Compares counts, not which blocks are answered. For example, on block 4 with 2
                // answered, 2 < 3 appends the reminder to go back.
                if (numDone < (currentQuestionBlock - 1))
                {
                    lblHints.Text += " You have not answered all of the questions. Hit 'Back' to go back to them";
                }
            }
            else
            {
                // Back is hidden on the welcome block, since Back never leads there.
                btnBack.Enabled = false;
                btnBack.Visible = false;
            }

            // The welcome block shows Begin and no Submit. Every other block shows Next, and
            // Submit until the answers have been graded.
            if (currentQuestionBlock == 0)
            {
                btnNext.Text = "Begin";
                // Replaces any hint set above, because only the welcome text applies here.
                lblHints.Text = "Welcome to AirBrakes Sum Test. Hit 'Begin' to start your test";
                btnSubmit.Enabled = false;
                btnSubmit.Visible = false;
            }
            else
            {
                btnNext.Text = "Next";
                // lblCongratulations becomes visible only in checkAnswers. After grading, Submit
                // therefore stays hidden through every later refresh.
                btnSubmit.Visible = !lblCongratulations.Visible;
                btnSubmit.Enabled = !lblCongratulations.Visible;
            }
        }

        /// <summary>
        /// Builds a fixed 600 by 600 window at (10,10) and creates the FileManager. It then places
        /// and wires every control and ends by calling updateQuestionBlock for block 0, which sets
        /// the final geometry and text. Many positions set here are only starting values that the
        /// update replaces; the Left values of the question text and radio buttons are kept.
        /// </summary>
        public MyForm ()
        {
            fileManager = new FileManager ();
            StartPosition = FormStartPosition.Manual;
            Left = 10;
            Top = 10;
            Width = 600;
            Height = 600;

            // distanceFromTop moves down by verticalOffset for each row: 10 for the names, 40 for
            // picture and speech, 70 for difficulty and flags, and 100 for the question text.
            int distanceFromLeft = 10;
            int distanceFromTop = 10;
            int verticalOffset = 30;
            int smallOffset = 20;
            int questionNameWidth1 = 45;
            int questionNameWidth2 = 60;
            int questionNameWidth3 = 70;

            int instructionHeight = 300;

            // Here this is the sidebar width. BorderSize is the width of each of the two edge
            // lines.
            int QuestionLeft = 80;
            int BorderSize = 1;

            // Every later resize re-runs the full layout for the current block.
            this.Resize += new System.EventHandler (MyForm_Resize);

            QuestionBlock questionBlock = fileManager.QuestionBlocks [currentQuestionBlock];

            //Submit Warning
            lblWarningSubmit.Width = this.Width / 2;
            lblWarningSubmit.Height = this.Height / 4;
            lblWarningSubmit.Left = this.Width/2 - lblWarningSubmit.Width/2;
            lblWarningSubmit.Top = this.Height /2 - lblWarningSubmit.Height/2;

            lblWarningSubmit.BackColor = BarColor;

            lblWarningSubmit.Visible = false;
            lblWarningSubmit.TextAlign = ContentAlignment.MiddleCenter;

            lblWarningSubmit.ForeColor = Color.White;
            lblWarningSubmit.Text = "Warning! You have not answered all of the questions." + "    Are you sure that you want to submit?";

            // Submit Anyway sits 20 pixels in from the overlay's bottom-left corner, and Go Back
            // 20 in from its bottom-right.
            btnSubmitAnyway.Left = lblWarningSubmit.Left + 20;
            btnSubmitAnyway.Width = 120;
            btnSubmitAnyway.Top = lblWarningSubmit.Bottom - btnSubmitAnyway.Height - 20;
            btnSubmitAnyway.Click += new System.EventHandler (btnSubmitAnyway_Click);
            btnSubmitAnyway.Text = "Submit Anyway";
            btnSubmitAnyway.Visible = false;
            this.Controls.Add (btnSubmitAnyway);

            btnGoBack.Click += new System.EventHandler (btnGoBack_Click);
            btnGoBack.Top = lblWarningSubmit.Bottom - btnGoBack.Height - 20;
            btnGoBack.Left = lblWarningSubmit.Right - btnGoBack.Width - 20;
            btnGoBack.Text = "Go Back";
            btnGoBack.Visible = false;
            this.Controls.Add (btnGoBack);
            // Added early, so it sits above the question controls, and after its two buttons, so
            // they sit above it. Change this order with care.
            this.Controls.Add (lblWarningSubmit);


            //Congratulations
            lblCongratulations.Width = this.Width/2;
            lblCongratulations.Height = this.Height/4;
            lblCongratulations.Left = this.Width/2 - lblCongratulations.Width/2;
            lblCongratulations.Top = this.Height /2 - lblCongratulations.Height/2;
            lblCongratulations.BackColor = BarColor;

            // The black label is 4 pixels larger and starts 2 pixels up and left; the white one is
            // 2 larger and starts 1 up and left. At 600 by 600 the panel is 300 by 150 at
            // (150,225), white 302 by 152 at (149,224) and black 304 by 154 at (148,223). This
            // leaves a 1-pixel white ring inside a 1-pixel black ring.
            lblCongratulationsBorder1.Width = this.Width/2 + 4;
            lblCongratulationsBorder1.Height = this.Height/4 + 4;
            lblCongratulationsBorder1.Left = this.Width/2 - lblCongratulations.Width/2 - 2;
            lblCongratulationsBorder1.Top = this.Height /2 - lblCongratulations.Height/2 - 2;
            lblCongratulationsBorder1.BackColor = Color.Black;

            lblCongratulationsBorder2.Width = this.Width/2 + 2;
            lblCongratulationsBorder2.Height = this.Height/4 + 2;
            lblCongratulationsBorder2.Left = this.Width/2 - lblCongratulations.Width/2 - 1;
            lblCongratulationsBorder2.Top = this.Height /2 - lblCongratulations.Height/2 - 1;
            lblCongratulationsBorder2.BackColor = Color.White;

            lblCongratulations.TextAlign = ContentAlignment.MiddleCenter;
            lblCongratulations.ForeColor = Color.White;

            lblCongratulationsBorder2.Visible = false;
            lblCongratulationsBorder1.Visible = false;
            lblCongratulations.Visible = false;

            // The panel is added first, then white, then black, so each piece sits above the next
            // larger one and the frame shows only at the edges.
            this.Controls.Add (lblCongratulations);
            this.Controls.Add (lblCongratulationsBorder2);
            this.Controls.Add (lblCongratulationsBorder1);

            //Hints
            lblHints.Top = btnNext.Top - verticalOffset*2;
            lblHints.Left = distanceFromLeft;
            lblHints.Width = this.Width - distanceFromLeft;
            this.Controls.Add (lblHints);

            btnSubmit.Top = 0;
            // Left equal to the form width keeps the button past the right edge until
            // updateQuestionBlock moves it into the top bar.
            btnSubmit.Left = this.Width;
            btnSubmit.BackColor = BarColor;
            btnSubmit.ForeColor = Color.White;

            btnSubmit.Click += new System.EventHandler (btnSubmit_Click);
            btnSubmit.Text = "Sumbit Answers For Grading";
            this.Controls.Add (btnSubmit);


            //Question Progress bar
            lblQuestionCounterLabel.Top = 0;
            lblQuestionCounterLabel.Left = 0;
            lblQuestionCounterLabel.Width = QuestionLeft - BorderSize;
            lblQuestionCounterLabel.Height = QuestionLeft/3;
            lblQuestionCounterLabel.BackColor = BarColor;
            lblQuestionCounterLabel.ForeColor = Color.White;
            lblQuestionCounterLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add (lblQuestionCounterLabel);

            lblQuestionCounter.Top = 0;
            lblQuestionCounter.Left = 0;
            lblQuestionCounter.Width = QuestionLeft - BorderSize;
            lblQuestionCounter.Height = QuestionLeft;
            lblQuestionCounter.BackColor = BarColor;
            lblQuestionCounter.ForeColor = Color.White;
            lblQuestionCounter.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add (lblQuestionCounter);

			lblAnswerCounterLabel.Top = lblQuestionCounter.Bottom;
			lblAnswerCounterLabel.Left = 0;
			lblAnswerCounterLabel.Width = QuestionLeft - BorderSize;
			lblAnswerCounterLabel.Height = QuestionLeft/3;
			lblAnswerCounterLabel.BackColor = BarColor;
			lblAnswerCounterLabel.ForeColor = Color.White;
			lblAnswerCounterLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.Controls.Add(lblAnswerCounterLabel);

            lblAnswerCounter.Top = lblQuestionCounter.Bottom;
            lblAnswerCounter.Left = 0;
            lblAnswerCounter.Width = QuestionLeft - BorderSize;
            lblAnswerCounter.Height = QuestionLeft;
            lblAnswerCounter.BackColor = BarColor;
            lblAnswerCounter.ForeColor = Color.White;
            lblAnswerCounter.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add (lblAnswerCounter);

            //Side border
            lblSideBorder.Top = 0;
            // A white line at x 79 and a black line at x 80, each 1 wide. Both are added before
            // the sidebar, so the white line shows over the sidebar's last column.
            lblSideBorder.Width = BorderSize;
            lblSideBorder.Left = QuestionLeft - BorderSize;
            lblSideBorder.Height = this.Height;
            lblSideBorder.BackColor = Color.White;
            this.Controls.Add (lblSideBorder);

            lblSideBorder2.Top = 0;
            lblSideBorder2.Width = BorderSize;
            lblSideBorder2.Left = QuestionLeft;
            lblSideBorder2.Height = this.Height;
            lblSideBorder2.BackColor = Color.Black;
            this.Controls.Add (lblSideBorder2);

            //SideBar
            lblSideBar.Top = 0;
            // Added after the counters and borders so that they stay in front of it.
            lblSideBar.Left = 0;
            lblSideBar.Width = QuestionLeft;
            lblSideBar.Height = this.Height;
            lblSideBar.BackColor = BarColor;
            this.Controls.Add (lblSideBar);

            //Adjust for the sidebar offset
            distanceFromLeft = distanceFromLeft + QuestionLeft;

            //QuestionName 1
            lblQuestionName1.Top = distanceFromTop;
            lblQuestionName1.Left = distanceFromLeft;
            lblQuestionName1.Text = "Question Names:";
            lblQuestionName1.BackColor = BarColor;
            lblQuestionName1.ForeColor = Color.White;
            this.Controls.Add (lblQuestionName1);

            lblQuestionName1Answer.Top = distanceFromTop;
            // Chained with 20-pixel gaps and widths 45, 60 and 70. updateQuestionBlock later keeps
            // the widths but removes the gaps.
            lblQuestionName1Answer.Left = lblQuestionName1.Right + smallOffset;
            lblQuestionName1Answer.Width = questionNameWidth1;
            lblQuestionName1Answer.BackColor = BarColor;
            this.Controls.Add (lblQuestionName1Answer);

            //QuestionName 2
            lblQuestionName2Answer.Top = distanceFromTop;
            lblQuestionName2Answer.Left = lblQuestionName1Answer.Right + smallOffset;
            lblQuestionName2Answer.Width = questionNameWidth2;
            this.Controls.Add (lblQuestionName2Answer);

            lblQuestionName3Answer.Top = distanceFromTop;
            lblQuestionName3Answer.Left = lblQuestionName2Answer.Right + smallOffset;
            lblQuestionName3Answer.Width = questionNameWidth3;
            this.Controls.Add (lblQuestionName3Answer);

            distanceFromTop = distanceFromTop + verticalOffset;

            pictureLabel.Top = distanceFromTop;
            pictureLabel.Left = distanceFromLeft;
            pictureLabel.BackColor = BarColor;
            pictureLabel.ForeColor = Color.White;
            pictureLabel.Text = "Picture Name:";
            this.Controls.Add (pictureLabel);

            lblPictureAnswer.Top = distanceFromTop;
            lblPictureAnswer.Left = pictureLabel.Right + smallOffset;
            lblPictureAnswer.Width = 70;
			lblPictureAnswer.BackColor = BarColor;
			lblPictureAnswer.ForeColor = Color.White;
            this.Controls.Add (lblPictureAnswer);

			lblSpeech.Top = distanceFromTop;
			lblSpeech.Left = lblPictureAnswer.Right + smallOffset;
			lblSpeech.BackColor = BarColor;
			lblSpeech.ForeColor = Color.White;
			lblSpeech.Text = "Speech Name:";
			this.Controls.Add(lblSpeech);
            
            lblSpeechAnswer.Top = distanceFromTop;
			lblSpeechAnswer.Left = lblSpeech.Right + smallOffset;
			lblSpeechAnswer.Width = 60;
			lblSpeechAnswer.BackColor = BarColor;
			lblSpeechAnswer.ForeColor = Color.White;
            this.Controls.Add (lblSpeechAnswer);

            distanceFromTop = distanceFromTop + verticalOffset;

            lblDifficulty.Top = distanceFromTop;
            lblDifficulty.Left = distanceFromLeft;
            lblDifficulty.Text = "Difficulty: ";
			lblDifficulty.BackColor = BarColor;
			lblDifficulty.ForeColor = Color.White;
			this.Controls.Add(lblDifficulty);
            
            lblDifficultyAnswer.Top = distanceFromTop;
            lblDifficultyAnswer.Left = lblDifficulty.Right + smallOffset;
            lblDifficultyAnswer.Width = 70;
			lblDifficultyAnswer.BackColor = BarColor;
			lblDifficultyAnswer.ForeColor = Color.White;
            this.Controls.Add (lblDifficultyAnswer);

            lblFlags.Top = distanceFromTop;
            lblFlags.Left = lblDifficultyAnswer.Right + smallOffset;
            lblFlags.Text = "Flags: ";
			lblFlags.BackColor = BarColor;
			lblFlags.ForeColor = Color.White;
			this.Controls.Add(lblFlags);
            
            lblFlagsAnswer.Top = distanceFromTop;
            lblFlagsAnswer.Left = lblFlags.Right + smallOffset;
			lblFlagsAnswer.BackColor = BarColor;
			lblFlagsAnswer.ForeColor = Color.White;
            this.Controls.Add (lblFlagsAnswer);

            //Test
            distanceFromTop = distanceFromTop + verticalOffset;
            lblQuestionText.Top = distanceFromTop;
            // Left 90 stays; updateQuestionBlock resets only this label's Top, Width, Height and
            // text.
            lblQuestionText.Left = distanceFromLeft;

            this.Controls.Add (lblQuestionText);
            distanceFromTop = distanceFromTop + lblQuestionText.Height;

            btnAnswer1.Top = distanceFromTop;
            // Every radio button gets Left 90. updateQuestionBlock relies on this shared Left when
            // it uses btnAnswer1.Right for all answer widths.
            btnAnswer1.Left = distanceFromLeft;
            // Each radio button's click stores its number on the current block and refreshes.
            btnAnswer1.Click += new System.EventHandler (btnAnswer1_Click);
            this.Controls.Add (btnAnswer1);

            lblAnswer1.Top = distanceFromTop;
            lblAnswer1.Left = btnAnswer1.Right + smallOffset;
            this.Controls.Add (lblAnswer1);

            distanceFromTop = distanceFromTop + verticalOffset;

            btnAnswer2.Top = distanceFromTop;
            btnAnswer2.Left = distanceFromLeft;
            btnAnswer2.Click += new System.EventHandler (btnAnswer2_Click);
            this.Controls.Add (btnAnswer2);

            lblAnswer2.Top = distanceFromTop;
            lblAnswer2.Left = btnAnswer2.Right + smallOffset;
            this.Controls.Add (lblAnswer2);

            distanceFromTop = distanceFromTop + verticalOffset;

            btnAnswer3.Top = distanceFromTop;
            btnAnswer3.Left = distanceFromLeft;
            btnAnswer3.Click += new System.EventHandler (btnAnswer3_Click);
            this.Controls.Add (btnAnswer3);

            lblAnswer3.Top = distanceFromTop;
            lblAnswer3.Left = btnAnswer3.Right + smallOffset;
            this.Controls.Add (lblAnswer3);

            distanceFromTop = distanceFromTop + verticalOffset;

            btnAnswer4.Top = distanceFromTop;
            btnAnswer4.Left = distanceFromLeft;
            btnAnswer4.Click += new System.EventHandler (btnAnswer4_Click);
            this.Controls.Add (btnAnswer4);
            
            lblAnswer4.Top = distanceFromTop;
            lblAnswer4.Left = btnAnswer4.Right + smallOffset;
            this.Controls.Add (lblAnswer4);

            distanceFromTop = distanceFromTop + verticalOffset;

            btnAnswer5.Top = distanceFromTop;
            btnAnswer5.Left = distanceFromLeft;
            btnAnswer5.Click += new System.EventHandler (btnAnswer5_Click);
            this.Controls.Add (btnAnswer5);

            lblAnswer5.Top = distanceFromTop;
            lblAnswer5.Left = btnAnswer5.Right + smallOffset;
            this.Controls.Add (lblAnswer5);

            distanceFromTop = distanceFromTop + verticalOffset;

            lblDescription.Top = distanceFromTop;
            lblDescription.Left = distanceFromLeft;

            this.Controls.Add (lblDescription);

            // Provisional spot; updateQuestionBlock moves Next and Back to the bottom-right, above
            // the bottom bar.
            btnNext.Top = instructionHeight;
            btnNext.Left = 300;
            btnNext.Text = "Next";
            btnNext.Click += new System.EventHandler (btnNext_Click);
            this.Controls.Add (btnNext);

            btnBack.Top = instructionHeight;
            btnBack.Left = btnNext.Left - 100;
            btnBack.Text = "Back";
            btnBack.Click += new System.EventHandler (btnBack_Click);
            this.Controls.Add (btnBack);

            lblLegalRef.Left = distanceFromLeft;
            lblLegalRef.Width = 80;
            // The bottom bar has no position yet at this point; updateQuestionBlock sets these
            // references' Top, width and placement.
            lblLegalRef.Top = lblBottomBar.Top;
            lblLegalRef.BackColor = BarColor;
            lblLegalRef.ForeColor = Color.White;
            this.Controls.Add (lblLegalRef);

            lblManualRef.Left = distanceFromLeft;
            lblManualRef.Width = 80;
            lblManualRef.Top = lblBottomBar.Top;
            lblManualRef.ForeColor = Color.White;
            lblManualRef.BackColor = BarColor;
            this.Controls.Add (lblManualRef);

            // Added with no geometry or text; updateQuestionBlock places and fills all three.
            this.Controls.Add (lblEffectiveDate);
            this.Controls.Add (lblIneffectiveDate);
            this.Controls.Add (lblIncompatibilities);

            // This first call also adds the top and bottom bars and sets the welcome-page state of
            // Next, Back and Submit.
            updateQuestionBlock (questionBlock);
        }

        private void MyForm_Resize (object sender, EventArgs e)
        {
            // Redoes the whole layout against the new size and keeps the current block.
            updateQuestionBlock (fileManager.QuestionBlocks[currentQuestionBlock]);
        }

        /// <summary>
        /// Closes the overlay, then grades whatever answers exist, including unanswered questions,
        /// which score nothing.
        /// </summary>
        private void btnSubmitAnyway_Click (object sender, EventArgs e)
        {
            lblWarningSubmit.Visible = false;
            btnSubmitAnyway.Visible = false;
            btnGoBack.Visible = false;

            checkAnswers ();
        }

        /// <summary>
        /// Only closes the overlay; the answers and the current block stay as they were.
        /// </summary>
        private void btnGoBack_Click (object sender, EventArgs e)
        {
            lblWarningSubmit.Visible = false;
            btnSubmitAnyway.Visible = false;
            btnGoBack.Visible = false;
        }

        /// <summary>
        /// Example with Count 4: going from 0 to 1 leaves Back hidden because the check needs more
        /// than 1; going from 1 to 2 shows Back; going from 2 to 3 hides Next. The else branch
        /// covers a press while already on the last block.
        /// </summary>
        private void btnNext_Click (object sender, EventArgs e)
        {
            if (currentQuestionBlock < fileManager.QuestionBlocks.Count - 1)
            {
                currentQuestionBlock++;
                updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
                if (currentQuestionBlock == (fileManager.QuestionBlocks.Count - 1))
                {
                    btnNext.Enabled = false;
                    btnNext.Visible = false;
                }
            }
            else
            {
                btnNext.Enabled = false;
                btnNext.Visible = false;
            }

            if (currentQuestionBlock > 1)
            {
                btnBack.Enabled = true;
                btnBack.Visible = true;
            }
        }

        private void btnBack_Click (object sender, EventArgs e)
        {
            // The floor of 1 means Back never returns to the welcome block. Landing on block 1
            // hides Back, and Next reappears whenever the new block is below the last.
            if (currentQuestionBlock > 1)
            {
                currentQuestionBlock--;
                updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
                if (currentQuestionBlock == 0 || currentQuestionBlock == 1)
                {
                    btnBack.Enabled = false;
                    btnBack.Visible = false;
                }
            }
            else
            {
                btnBack.Enabled = false;
                btnBack.Visible = false;
            }
            if (currentQuestionBlock < fileManager.QuestionBlocks.Count - 1)
            {
                btnNext.Enabled = true;
                btnNext.Visible = true;
            }
        }

        private void MyForm_ResizeEnd (object sender, EventArgs e)
        {
            updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
        }

        /// <summary>
        /// Stores choice 1 on the current block, then refreshes. The refresh re-checks the radio
        /// buttons and updates the answered counter and the hints; the other four handlers do the
        /// same for 2 to 5.
        /// </summary>
        private void btnAnswer1_Click (object sender, EventArgs e)
        {
            fileManager.QuestionBlocks [currentQuestionBlock].Answer = 1;
            updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
        }

        private void btnAnswer2_Click (object sender, EventArgs e)
        {
            fileManager.QuestionBlocks [currentQuestionBlock].Answer = 2;
            updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
        }

        private void btnAnswer3_Click (object sender, EventArgs e)
        {
            fileManager.QuestionBlocks [currentQuestionBlock].Answer = 3;
            updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
        }

        private void btnAnswer4_Click (object sender, EventArgs e)
        {
            fileManager.QuestionBlocks [currentQuestionBlock].Answer = 4;
            updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
        }

        private void btnAnswer5_Click (object sender, EventArgs e)
        {
            fileManager.QuestionBlocks [currentQuestionBlock].Answer = 5;
            updateQuestionBlock (fileManager.QuestionBlocks [currentQuestionBlock]);
        }

        private void btnSubmit_Click (object sender, EventArgs e)
        {
            //First Check if every question was answered

            int numDone = 0;
            // Recounts answered blocks over the whole list, the welcome block included.
            for (int i = 0; i < fileManager.QuestionBlocks.Count; ++i)
            {
                QuestionBlock questionBlock = fileManager.QuestionBlocks[i];
                if (questionBlock.Answer != 0)
                {
                    numDone++;
                }
            }
            // The total is compared with Count - 1, the number of blocks after the welcome block,
            // so a nonzero Answer on the welcome block would also count toward it.
            if (numDone == fileManager.QuestionBlocks.Count - 1)
            {
                checkAnswers ();
            }
            else
            {
                this.showWarning ();
            }
        }

        /// <summary>
        /// Shows the overlay and its two buttons. Either button, or any call to
        /// updateQuestionBlock, hides them again.
        /// </summary>
        private void showWarning()
        {
            btnGoBack.Visible = true;
            btnSubmitAnyway.Visible = true;
            lblWarningSubmit.Visible = true;
        }

        /// <summary>
        /// Ends the test: it hides navigation and Submit, locks the radio buttons, scores the
        /// blocks and shows the framed result. Nothing shown here enables the radio buttons again.
        /// </summary>
        private void checkAnswers()
        {
            btnSubmit.Visible = false;
            btnNext.Visible = false;
            btnBack.Visible = false;

			btnAnswer1.Enabled = false;
			btnAnswer2.Enabled = false;
			btnAnswer3.Enabled = false;
			btnAnswer4.Enabled = false;
			btnAnswer5.Enabled = false;

            int numCorrect = 0;
            for (int i = 0; i < fileManager.QuestionBlocks.Count; ++i)
            {
                QuestionBlock questionBlock = fileManager.QuestionBlocks[i];
                // Requiring a nonzero Answer means an unanswered block never scores, even if its
                // Correct value were 0.
                if (questionBlock.Answer != 0 && questionBlock.Answer == questionBlock.Correct)
                {
                    numCorrect++;
                }
            }

            // Besides showing the result, this visibility is what keeps Submit hidden in later
            // calls to updateQuestionBlock.
            lblCongratulations.Visible = true;
            lblCongratulationsBorder2.Visible = true;
            lblCongratulationsBorder1.Visible = true;

            lblCongratulations.Font = new Font ("Arial", 10);
            // With three question blocks and two matching answers, the text reads "...answered 2
            // out of 3 questions correctly".
            lblCongratulations.Text = "Congratulations! You answered " + numCorrect.ToString () + " out of " + (fileManager.QuestionBlocks.Count - 1).ToString () + " questions correctly";

			lblAnswerCounterLabel.Font = new Font("Arial", 10);
			lblAnswerCounterLabel.Text = "Answered";
        }
    }
}
