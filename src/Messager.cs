/*
 * Shows numbered messages from a catalog filled through Add. It picks Hebrew or English text and
 * caption by LanguageConverter.Lang and fills @1, @2… placeholders from the parameters. For two
 * application names set through UpdateApplicationName, Show skips the catalog and uses the fixed
 * Hebrew messages in ShowMessage, some of which also record their text for ErrorText. A missing
 * catalog entry shows a fixed Hebrew notice instead of throwing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Nikkud
{
    static class Messager
    {
        /// <summary>
        /// One catalog entry; Show reads only its texts, captions, Buttons and Icon.
        /// </summary>
        class MessageStr
        {
            int Index;
            public string HebrewMessage;
            public string EnglishMessage;
            public string HebrewCaptionMessage;
            public string EnglishCaptionMessage;
            public MessageBoxButtons Buttons;
            public MessageBoxIcon Icon;

            public MessageStr(int pIndex, string pHeb, string pEng, string pHebTitle, string pEngTitle, MessageBoxButtons pButtons, MessageBoxIcon pIcon)
            {
                Index = pIndex;
                HebrewMessage = pHeb;
                EnglishMessage = pEng;
                HebrewCaptionMessage = pHebTitle;
                EnglishCaptionMessage = pEngTitle;
                Buttons = pButtons;
                Icon = pIcon;
            }
        }

        /// <summary>
        /// Show compares this to two names to choose the hard-coded path; while it is empty, the
        /// catalog path is used.
        /// </summary>
        static string _applicationName = "";
        /// <summary>
        /// Only ShowMessage codes 30 and 31 set this, and nothing here clears it, so ErrorText
        /// returns the last such error.
        /// </summary>
        public static string _currError = "";
        /// <summary>
        /// Show looks entries up by list position, so message number n must be the nth entry added;
        /// the pIndex given to Add plays no part in the lookup.
        /// </summary>
        static List<MessageStr> msg = new List<MessageStr>();
        public static string ErrorText { get { return _currError; } }

        public static void UpdateApplicationName(string pName)
        {
            _applicationName = pName;
        }

        public static void Add(int pIndex, string pHeb, string pEng, string pHebTitle, string pEngTitle, int pButtons, int pIcon)
        {
            // The ints are cast to the MessageBox enums with no range check.
            msg.Add(new MessageStr(pIndex, pHeb, pEng, pHebTitle, pEngTitle, (MessageBoxButtons)pButtons, (MessageBoxIcon)pIcon));
        }

        public static DialogResult Show(int pMsgNum, string[] pParams = null)
        {
            if (_applicationName == "Framekin" || _applicationName == "NoteNum")
                return ShowMessage(pMsgNum, pParams);
            else
            {
                try
                {
                    DialogResult result;
                    // Numbers are 1-based: 0, a negative number or one past the count throws and
                    // ends in the catch below.
                    MessageStr msgStr = msg[pMsgNum - 1];
                    string message = msgStr.HebrewMessage;
                    if (Nikkud.LanguageConverter.Lang == Language.English)
                        message = msgStr.EnglishMessage;
                    // Catalog text stores line breaks as a literal backslash followed by n.
                    message = message.Replace("\\n", "\n");
                    if (pParams != null)
                    {
                        // @1 takes pParams[0], @2 takes pParams[1], and so on; a placeholder with
                        // no matching parameter stays in the text.
                        for (int i = 0; i < pParams.Length; i++)
                            message = message.Replace("@" + (i + 1).ToString(), pParams[i]);
                    }
                    // Hebrew is shown right-aligned and read right-to-left.
                    if (LanguageConverter.Lang == Language.Hebrew)
                        result = MessageBox.Show(message, msgStr.HebrewCaptionMessage, msgStr.Buttons, msgStr.Icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    else
                        result = MessageBox.Show(message, msgStr.EnglishCaptionMessage, msgStr.Buttons, msgStr.Icon);
                    return result;
                }
                catch
                {
                    // Any exception above ends here, such as a missing entry or a null message
                    // text; OK is returned so the caller goes on as though the user accepted.
                    MessageBox.Show("הודעה מספר " + pMsgNum.ToString() + " לא קיימת במסד הנתונים שלך. יש לשדרג את מסד הנתונים.", "הודעה חסרה", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    return DialogResult.OK;
                }
            }
        }

        public static DialogResult Show(int pMsgNum, string pParam)
        {
            // A null pParam still becomes a one-element array, so @1 is replaced with nothing.
            return Show(pMsgNum, new string[] { pParam });
        }

        public static bool IsInitialized()
        {
            // True once at least one entry has been added.
            return msg.Count != 0;
        }

        public static DialogResult ShowMessage(string pText)
        {
            return MessageBox.Show(pText, "שגיאה", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }

        /// <summary>
        /// Only codes 28 to 32 show a dialog; any other code returns Abort and shows nothing.
        /// </summary>
        public static DialogResult ShowMessage(int pCode, string[] pParams = null)
        {
            switch (pCode)
            {
                case 28:
                    return ShowMessage("רב - נקד הופעל כמנהל ואינדיזיין לא, או ההפך. הפעל את שניהם באותה רמת הרשאה.");
                case 29:
                    return ShowMessage("על מנת לאפשר לאינדיזיין לעבוד עם יישומי Microsoft Visual Studio, בהפעלה ראשונה יש למחוק את הקובץ Resources for Visual Basic.tlb מהתיקיה המתאימה לגירסת אינדיזיין שעליה אתם עובדים, בתוך C:\\ProgramData\\Adobe\\InDesign.\nלאחר מכן יש להפעיל את אינדיזיין כמנהל.");
                case 30:
                    // A null pParams joins as null, which leaves only the fixed prefix.
                    _currError = "בעיה בהתקשרות ליישום אינדיזיין:\r" + (pParams == null ? null : string.Join(" ", pParams));
                    return ShowMessage("בעיה בהתקשרות ליישום אינדיזיין:\r" + (pParams == null ? null : string.Join(" ", pParams)));
                case 31:
                    _currError = "אין באינדיזיין מסמך פתוח.";
                    return ShowMessage("אין באינדיזיין מסמך פתוח.");
                case 32:
                    return ShowMessage("לא נבחר טקסט/תיבת טקסט באינדיזיין.");
                default: return DialogResult.Abort;
            }
        }
    }
}
