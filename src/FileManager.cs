/*
 * Reads a quiz bank text file into a list of QuestionBlock records when a FileManager is
 * constructed. The constructor loads every line and skips past the first line that contains the
 * version key. It then walks the lines in a fixed order: names, picture and speech, difficulty
 * with exclusions and references, dates, question text, up to five answers and a description.
 * Non-blank lines go to the matching extract method, subject to the blank-line rule. Most extract
 * methods append to a fresh QuestionBlock's fields, so each block must start empty. Answer is not
 * written here; the tests show the form storing the chosen answer number in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace ConsoleApplication5 {
    /// <summary>
    /// Holds one parsed question. Correct is the 1-based number of the answer marked with an
    /// asterisk and stays 0 when none is marked. The text fields start empty because the parsers
    /// append to them.
    /// </summary>
    public class QuestionBlock {
        public int Correct = 0;
        public int Answer = 0;
        public string QuestionName1 = "";
        public string QuestionName2 = "";
        public string QuestionName3 = "";
        public string Picture = string.Empty;
        public string Speech = string.Empty;
        public string Difficulty = string.Empty;
        public string Flags = string.Empty;
        /// <summary>
        /// Filled from the tokens between the difficulty token and the legal reference on a block's
        /// third line; it may stay empty.
        /// </summary>
        public List<string> Incompatibilities = new List<string>();
        public string LegalReference = string.Empty;
        public string ManualReference = string.Empty;
        public string EffectiveDate = string.Empty;
        public string IneffectiveDate = string.Empty;
        public string QuestionText = string.Empty;
        public string AnswerText1 = string.Empty;
        public string AnswerText2 = string.Empty;
        public string AnswerText3 = string.Empty;
        public string AnswerText4 = string.Empty;
        public string AnswerText5 = string.Empty;
        public string DescriptionText = string.Empty;
    }
    public class FileManager {
        const string versionKey = "#ver";
        /// <summary>
        /// Character code of the space, compared against chars, so only a plain space separates
        /// tokens and tabs do not.
        /// </summary>
        const Int32 whiteSpace = 32;
        const char doubleQuote = '\"';
        const char perCent = '%';
        /// <summary>
        /// An asterisk in the first position of an answer line marks that answer correct.
        /// </summary>
        const char correct = '*';
        /// <summary>
        /// Folder prefixes searched for anywhere in a block's second line; the file name follows
        /// the prefix directly.
        /// </summary>
        const string pictureKey = "pictures/";
        const string speechesKey = "speeches/";
        /// <summary>
        /// When this many of a block's five header lines are blank, its answer lines are not read.
        /// </summary>
        const Int32 MaxBlankLines = 2;
        /// <summary>
        /// All lines of the bank, filled once by the constructor and then read by index.
        /// </summary>
        public string[] AirBrakeSumText;
        /// <summary>
        /// Scans forward from idx for the first line containing the version key and returns the
        /// rest of that line after the key. idx is left one past that line, which the constructor
        /// relies on. If no line has the key, idx ends at the line count, the result is empty, and
        /// no blocks are parsed.
        /// </summary>
        private string getVersion(ref Int32 idx) {
            string version = string.Empty;
            Int32 lineCount = AirBrakeSumText.Length;
            Int32 length = versionKey.Length;
            bool found = false;
            while ((idx < lineCount) && (!found)) {
                string line = AirBrakeSumText[idx++];
                Int32 index = line.IndexOf(versionKey);
                if (index > -1) {
                    version = line.Substring(index + length);
                    found = true;
                }
            }
            return version;
        }
        /// <summary>
        /// Splits the line on spaces into at most three names, skipping leading and repeated
        /// spaces. Tokens past the third are ignored and missing ones stay empty, so "Q3 M3" gives
        /// "Q3", "M3" and "".
        /// </summary>
        private void extractQuestionNames(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            if (index < length) {
                char ch = lineToBeParsed[index++];
                // Each loop reads one character ahead, so when the line ends the last character is
                // still in ch and has not been added; the check after each token appends it to that
                // token and steps the index past the end, so no later check appends it again.
                while ((index < length) && (ch == whiteSpace)) {
                    ch = lineToBeParsed[index++];
                }
                while ((index < length) && (ch != whiteSpace)) {
                    questionBlock.QuestionName1 += ch;
                    ch = lineToBeParsed[index++];
                }
                if ((index == length) && (ch != whiteSpace)) {
                    questionBlock.QuestionName1 += ch;
                    index++;
                }
                while ((index < length) && (ch == whiteSpace)) {
                    ch = lineToBeParsed[index++];
                }
                while ((index < length) && (ch != whiteSpace)) {
                    questionBlock.QuestionName2 += ch;
                    ch = lineToBeParsed[index++];
                }
                if ((index == length) && (ch != whiteSpace)) {
                    questionBlock.QuestionName2 += ch;
                    index++;
                }
                while ((index < length) && (ch == whiteSpace)) {
                    ch = lineToBeParsed[index++];
                }
                while ((index < length) && (ch != whiteSpace)) {
                    questionBlock.QuestionName3 += ch;
                    ch = lineToBeParsed[index++];
                }
                if ((index == length) && (ch != whiteSpace)) {
                    questionBlock.QuestionName3 += ch;
                }
            }
        }
        /// <summary>
        /// Finds each prefix separately with IndexOf, so picture and speech may come in either
        /// order, and only the first occurrence of each counts. "speeches/s3.wav pictures/" gives
        /// Speech "s3.wav" and an empty Picture.
        /// </summary>
        private void extractPictureAndSpeech(string lineToBeParsed, QuestionBlock questionBlock) {
            // The picture name runs from just after the folder prefix to the next space or the
            // end of the line.
            Int32 index = lineToBeParsed.IndexOf(pictureKey);
            // The second condition requires at least one character after the prefix before reading
            // it.
            if ((index > -1) && (index + pictureKey.Length < lineToBeParsed.Length)) {
                Int32 keyLength = pictureKey.Length;
                Int32 length = lineToBeParsed.Length;
                index += keyLength;
                char ch = lineToBeParsed[index++];
                while ((index < length) && (ch != whiteSpace)) {
                    questionBlock.Picture += ch;
                    ch = lineToBeParsed[index++];
                }
                if ((index == length) && (ch != whiteSpace)) {
                    questionBlock.Picture += ch;
                }
            }
            index = lineToBeParsed.IndexOf(speechesKey);
            if ((index > -1) && (index + speechesKey.Length < lineToBeParsed.Length)) {
                Int32 keyLength = speechesKey.Length;
                Int32 length = lineToBeParsed.Length;
                index += keyLength;
                char ch = lineToBeParsed[index++];
                while ((index < length) && (ch != whiteSpace)) {
                    questionBlock.Speech += ch;
                    ch = lineToBeParsed[index++];
                }
                if ((index == length) && (ch != whiteSpace)) {
                    questionBlock.Speech += ch;
                }
            }
        }
        /// <summary>
        /// Parses a block's third line in phases: a leading token split into difficulty and flags,
        /// then excluded question names, then a legal reference and a manual reference, each
        /// started by a percent sign. The index and the lookahead character ch carry over from one
        /// phase to the next, so the phases must run in this order.
        /// </summary>
        private void extractDifficultyFlags(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 length = lineToBeParsed.Length;
            Int32 index = 0;
            string difficulty = "";
            string flags = "";
            // Reads the first character without a length check; the constructor only calls this
            // for non-empty lines.
            char ch = lineToBeParsed[index++];
            while ((index < length) && (ch != whiteSpace)) {
                // Digits and other characters are sorted wherever they occur in the token, so
                // "3AB" gives "3" and "AB", and "A3B" also gives "3" and "AB".
                if ((ch >= '0') && (ch <= '9')) difficulty += ch;
                else flags += ch;
                ch = lineToBeParsed[index++];
            }
            while ((index < length) && (ch == whiteSpace)) {
                ch = lineToBeParsed[index++];
            }
            questionBlock.Difficulty = difficulty;
            questionBlock.Flags = flags;
            string incompatibility = "";
            bool legalReference = false;
            bool eof = false;
            bool started = false;
            bool manualEof = false;
            bool manualReference = false;
            bool quoteFound = false;
            // Tokens separated by single spaces are collected as excluded question names until a
            // percent sign, or a double quote, marks the start of the legal reference; a space
            // right before the percent sign still ends the last name. For example,
            // "3A Q12 Q15 %49CFR" gives the exclusions "Q12" and "Q15", and "3A %49CFR" none.
            while ((!legalReference) && (index < length)) {
                // ch2 is the character after ch, used to see whether a space or a quote is
                // directly followed by a percent sign.
                char ch2 = ch;
                if (index < length) ch2 = lineToBeParsed[index];
                if (index < length) {
                    switch (ch) {
                        case (char)whiteSpace:
                        case doubleQuote:
                        case perCent:

                            if ((ch == whiteSpace) && (ch2 != perCent))
                                {
                                ch = lineToBeParsed[index++];          // White Space
                                questionBlock.Incompatibilities.Add(incompatibility);
                                incompatibility = "";
                                }
                            else if ((ch == whiteSpace) && (ch2 == perCent)) // Found perCent
                                {
                                ch = lineToBeParsed[index++];          // White Space
                                questionBlock.Incompatibilities.Add(incompatibility);
                                incompatibility = "";
                                legalReference = true;
                                }
                            else if ((ch == doubleQuote) && (ch2 != perCent)) {
                                // A quote not followed by a percent sign ends the exclusions but
                                // leaves ch on the quote, so the next loop toggles quoting on it.
                                incompatibility = "";
                                legalReference = true;
                                }
                            else if ((ch == doubleQuote) && (ch2 == perCent)) {
                                // A quote directly before the percent sign is consumed here and
                                // quoting is recorded as open, so the reference keeps its spaces
                                // until the closing quote.
                                ch = lineToBeParsed[index++];
                                quoteFound = true;
                                incompatibility = "";
                                legalReference = true;
                                }
                            else if (ch == perCent) {
                                // A percent sign reached directly is left in ch, and the next loop
                                // starts the reference on it.
                                legalReference = true;
                                }
                            break;
                        default:
                            incompatibility += ch;
                            ch = lineToBeParsed[index++];
                            break;
                        }
                    }
                }                       // End of reading the incapatibilities and/or initating the legal reference.
            // Skips characters until a percent sign starts the legal reference, toggling
            // quoteFound at each double quote on the way. Once started, a quoted reference runs to
            // the closing quote and keeps its spaces, while an unquoted one ends at the first
            // space. A quoted "%49 CFR 393.51" gives "49 CFR 393.51", and an unquoted "%49CFR396 "
            // gives "49CFR396".
            while ((!eof) && (index < length)) {
                if ((ch == doubleQuote) && (!quoteFound)) {        // Here we are skipping over the quotes delimiters
                    quoteFound = true;                        // around the legal reference.
                    ch = lineToBeParsed[index++];
                    }
                else if ((ch == doubleQuote) && (quoteFound != false)) {
                    quoteFound = false;
                    ch = lineToBeParsed[index++];
                    }
                else if (ch == perCent) {
                    started = true;
                    ch = lineToBeParsed[index++];
                }
                else {
                    ch = lineToBeParsed[index++];
                    }
                if (started) {
                    while ((!eof) && (index < length)) {
                        if ((ch == doubleQuote) && (quoteFound != false)) {
                        quoteFound = false;
                        eof = true;
                        started = false;
                        ch = lineToBeParsed[index++];
                        }
                        else if ((ch != doubleQuote) && (quoteFound != false)) { 
                            questionBlock.LegalReference += ch;
                            ch = lineToBeParsed[index++];
                        }
                    else if ((ch != whiteSpace) && (quoteFound == false)) {
                            questionBlock.LegalReference += ch;
                        ch = lineToBeParsed[index++];
                    }
                    else if((ch == whiteSpace) && (quoteFound == false)) {
                        eof = true;
                        started = false;
                        ch = lineToBeParsed[index++];
                    }
                }
                    // When the line ends, the inner loop stops with the last character still in
                    // ch, so it is appended here unless it is a quote or a space.
                    if ((!eof) && (ch != doubleQuote) && (ch != whiteSpace)) {
                        questionBlock.LegalReference += ch;
                    }
                }
            }
            // Runs the same scan as the legal reference from where that scan stopped, so the
            // manual reference is the next token started by a percent sign. "%Manual5.2" gives
            // "Manual5.2". If the line ended with the legal reference, ManualReference stays
            // empty.
            if (index < length) { // Pick up and culture the manual reference.
            while ((!manualEof) && (index < length)) {
                if ((ch == doubleQuote) && (quoteFound == false)) {
                    quoteFound = true;
                    ch = lineToBeParsed[index++];
                }
                else if ((ch == doubleQuote) && (quoteFound != false)) {
                    quoteFound = false;
                    ch = lineToBeParsed[index++];
                    }
                else if (ch == perCent) {
                    manualReference = true;
                    ch = lineToBeParsed[index++];
                }
                else {
                    ch = lineToBeParsed[index++];
                    }
                if (manualReference) {
                    while ((!manualEof) && (index < length)) {
                        if ((ch == doubleQuote) && (quoteFound != false)) {
                            quoteFound = false;
                            manualEof = true;
                            manualReference = false;
                            ch = lineToBeParsed[index++];
                        }
                        else if ((ch != doubleQuote) && (quoteFound != false)) {
                            questionBlock.ManualReference += ch;
                            ch = lineToBeParsed[index++];
                        }
                        else if ((ch != whiteSpace) && (quoteFound == false))
                        {
                            questionBlock.ManualReference += ch;
                            ch = lineToBeParsed[index++];
                        }
                        else if ((ch == whiteSpace) && (quoteFound == false)) {
                            manualEof = true;
                            manualReference = false;
                            quoteFound = false;
                            ch = lineToBeParsed[index++];
                        }
                    }   
                    if ((!manualEof) && (ch != doubleQuote) && (ch != whiteSpace)) {
                        questionBlock.ManualReference += ch;
                    }
                }
            }   
            }                                               // We have the manual reference.
        }
        /// <summary>
        /// Takes the first space-separated token as the effective date and the second as the
        /// ineffective date. A missing second token leaves IneffectiveDate empty, as with
        /// "2022-01-01".
        /// </summary>
        private void extractEffectiveDate(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            // Like the other parsers, this reads the first character before any check and so needs
            // a non-empty line.
            char ch = lineToBeParsed[index++];
            if (index < length) {
                while ((index < length) && (ch == whiteSpace)) {
                    ch = lineToBeParsed[index++];
                }
                while ((index < length) && (ch != whiteSpace)) {
                    questionBlock.EffectiveDate += ch;
                    ch = lineToBeParsed[index++];
                }
                if ((index == length) && (ch != whiteSpace)) {
                    questionBlock.EffectiveDate += ch;
                    // Stepping past the end keeps the final check below from copying the same last
                    // character into IneffectiveDate.
                    index++;
                }
                while ((index < length) && (ch ==  whiteSpace)) {
                    ch = lineToBeParsed[index++];
                }
                while ((index < length) && (ch != whiteSpace)) {
                    questionBlock.IneffectiveDate += ch;
                    ch = lineToBeParsed[index++];
                }
            }
            // Appends the last character that the second token's loop left in ch when the line
            // ends.
            if ((index == length) && (ch != whiteSpace)) {
                questionBlock.IneffectiveDate += ch;
            }
        }
        /// <summary>
        /// Copies the whole line, spaces included, one character at a time. It uses the same
        /// lookahead as the other parsers, so the last character is added after the loop.
        /// </summary>
        private void extractQuestionText(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            if (index <= length) {
                char ch = lineToBeParsed[index++];
                while (index < length) {
                    questionBlock.QuestionText += ch;
                    ch = lineToBeParsed[index++];
                }
                if (index == length) {
                    questionBlock.QuestionText += ch;
                }
            }   
        }
        /// <summary>
        /// Keeps the line as answer text, except that an asterisk in the first position marks this
        /// answer correct and is dropped. index is 1 only while the first character is in ch, so an
        /// asterisk anywhere else stays in the text. A fifth answer line "*e" gives Correct 5 and
        /// AnswerText5 "e".
        /// </summary>
        private void extractAnswerText1(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            char ch = lineToBeParsed[index++];
            while (index < length) {
                if ((ch == correct) && (index == 1)) {
                    questionBlock.Correct = 1;
                    ch = lineToBeParsed[index++];
                }
                else {
                    questionBlock.AnswerText1 += ch;
                    ch = lineToBeParsed[index++];
                }
            }
            if (index == length) {
                questionBlock.AnswerText1 += ch;
            }
        }
        /// <summary>
        /// Same as the first answer, but a leading asterisk sets Correct to 2.
        /// </summary>
        private void extractAnswerText2(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            char ch = lineToBeParsed[index++];
            while (index < length) {
                if ((ch == correct) && (index == 1)) {
                    questionBlock.Correct = 2;
                    ch = lineToBeParsed[index++];
                }
                else {
                    questionBlock.AnswerText2 += ch;
                    ch = lineToBeParsed[index++];
                }
            }
            if (index == length) {
                questionBlock.AnswerText2 += ch;
            }
        }
        private void extractAnswerText3(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            char ch = lineToBeParsed[index++];
            while (index < length) {
                if ((ch == correct) && (index == 1)) {
                    questionBlock.Correct = 3;
                    ch = lineToBeParsed[index++];
                }
                else {
                    questionBlock.AnswerText3 += ch;
                    ch = lineToBeParsed[index++];
                }
            }
            if (index == length) {
                questionBlock.AnswerText3 += ch;
            }
        }
        private void extractAnswerText4(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            char ch = lineToBeParsed[index++];
            while (index < length) {
                if ((ch == correct) && (index == 1)) {
                    questionBlock.Correct = 4;
                    ch = lineToBeParsed[index++];
                }
                else {
                    questionBlock.AnswerText4 += ch;
                    ch = lineToBeParsed[index++];
                }
            }
            if (index == length) {
                questionBlock.AnswerText4 += ch;
            }
        }
        /// <summary>
        /// Same pattern for the fifth answer. The answers are parsed in order and each starred one
        /// overwrites Correct, so a star on a later answer replaces an earlier one.
        /// </summary>
        private void extractAnswerText5(string lineToBeParsed, QuestionBlock questionBlock) {
            Int32 index = 0;
            Int32 length = lineToBeParsed.Length;
            char ch = lineToBeParsed[index++];
            while (index < length) {
                if ((ch == correct) && (index == 1)) {
                    questionBlock.Correct = 5;
                    ch = lineToBeParsed[index++];
                }
                else {
                    questionBlock.AnswerText5 += ch;
                    ch = lineToBeParsed[index++];
                }
            }
            if (index == length) {
                questionBlock.AnswerText5 += ch;
            }
        }
        /// <summary>
        /// Stores the description line unchanged.
        /// </summary>
        private void extractDescriptor(string lineToBeParsed, QuestionBlock questionBlock) {
                questionBlock.DescriptionText = lineToBeParsed;
        }
        /// <summary>
        /// Filled in file order by the constructor, one entry per block, including blocks whose
        /// lines were mostly blank.
        /// </summary>
        public List<QuestionBlock> QuestionBlocks = new List<QuestionBlock> ();

        /// <summary>
        /// Opens "Quiz Bank.txt" relative to the current working directory, so callers must set
        /// that directory first. File.ReadAllLines throws if the file is missing.
        /// </summary>
        public FileManager() {
            string fileToOpen = "Quiz Bank.txt";
            AirBrakeSumText = File.ReadAllLines(fileToOpen);
            Int32 index = 0;
            // The returned version is discarded; the call only moves index past the version line.
            getVersion(ref index);
            // IndexMax is the last valid line index. Each step below advances only while index is
            // below it, so near the end of the file the last line is read again for later fields
            // instead of going out of range.
            Int32 IndexMax = AirBrakeSumText.Length - 1;

            while (index < IndexMax) { // We need the last line as we operate two lines in advance.  
                QuestionBlock questionBlock = new QuestionBlock();
                Int32 blankLines = 0;
                string lineToBeParsed = AirBrakeSumText[index];
                // A blank header line is counted instead of parsed, and the count decides below
                // whether the answers are read.
                if (lineToBeParsed.Length > 0) { extractQuestionNames(lineToBeParsed, questionBlock); }
                else { blankLines++; }
                if (index < IndexMax) { index++; }
                lineToBeParsed = AirBrakeSumText[index];
                if (lineToBeParsed.Length > 0) { extractPictureAndSpeech(lineToBeParsed, questionBlock); }
                else { blankLines++; }
                if (index < IndexMax) { index++; }
                lineToBeParsed = AirBrakeSumText[index];
                if (lineToBeParsed.Length > 0) { extractDifficultyFlags(lineToBeParsed, questionBlock); }
                else { blankLines++; }
                if (index < IndexMax) { index++; }
                lineToBeParsed = AirBrakeSumText[index];
                if (lineToBeParsed.Length > 0) { extractEffectiveDate(lineToBeParsed, questionBlock); }
                else { blankLines++; }
                if (index < IndexMax) { index++; }
                lineToBeParsed = AirBrakeSumText[index];
                if (lineToBeParsed.Length > 0) { extractQuestionText(lineToBeParsed, questionBlock); }
                else { blankLines++; }
                // With two or more blank header lines, all five answer steps are skipped.
                // Otherwise each step consumes one line, and a blank answer line is consumed but
                // leaves that answer empty.
                if (blankLines < MaxBlankLines) {
                    if (index < IndexMax) { index++; }
                    lineToBeParsed = AirBrakeSumText[index];
                    if (lineToBeParsed.Length > 0) { extractAnswerText1(lineToBeParsed, questionBlock); }
                }
                if (blankLines < MaxBlankLines) {
                    if (index < IndexMax) { index++; }
                    lineToBeParsed = AirBrakeSumText[index];
                    if (lineToBeParsed.Length > 0) { extractAnswerText2(lineToBeParsed, questionBlock); }
                }
                if (blankLines < MaxBlankLines) {
                    if (index < IndexMax) { index++; }
                    lineToBeParsed = AirBrakeSumText[index];
                    if (lineToBeParsed.Length > 0) { extractAnswerText3(lineToBeParsed, questionBlock); }
                }
                if (blankLines < MaxBlankLines) {
                    if (index < IndexMax) { index++; }
                    lineToBeParsed = AirBrakeSumText[index];
                    if (lineToBeParsed.Length > 0) { extractAnswerText4(lineToBeParsed, questionBlock); }
                }
                if (blankLines < MaxBlankLines) {
                    if (index < IndexMax) { index++; }
                    lineToBeParsed = AirBrakeSumText[index];
                    // Clearing lineToBeParsed after a non-blank fifth answer makes the loop below
                    // move past that line instead of taking it as the description.
                    if (lineToBeParsed.Length > 0) { extractAnswerText5(lineToBeParsed, questionBlock); lineToBeParsed = string.Empty; }
                }
                // The fifth answer line, blank or read above, is passed over, so the description is
                // read from the first line after it that is not blank; the step after the loop leaves
                // the index one past the line just read.
                while ((lineToBeParsed.Length == 0) && (index < IndexMax)) {
                    index++;
                    lineToBeParsed = AirBrakeSumText[index];
                }
                index++;
                if (lineToBeParsed.Length > 0) { extractDescriptor(lineToBeParsed, questionBlock); }
                // Place latest subblock into list
                QuestionBlocks.Add(questionBlock);
                // Skip blank lines up to the next block
                if (index < (IndexMax - 1)) {
                    index++;
                    lineToBeParsed = AirBrakeSumText[index];
                    while ((lineToBeParsed.Length == 0) && (index < IndexMax)) {
                        index++;
                        lineToBeParsed = AirBrakeSumText[index];
                    }
                }
            }
        }
    }
}
