/*
 * Keeps a list of Milla words alongside a parallel array of their dotted text, and toggles
 * punctuation onto every entry of that array at once. AddPunctuation maps a key string to one
 * private toggle. Each toggle reads and updates shared boolean flags that record what is currently
 * attached, so the next call knows where each character sits and whether it should add or remove.
 * Every toggle edits _simpleWords in place and returns that same array, which GetListForView also
 * returns, and GetWordWithSpecialChars combines one decorated entry with an undotted word.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nikkud
{
    class WordsList
    {
        List<Milla> _words;
        /// <summary>
        /// Each entry is laid out as leading mark, dotted word, trailing mark, end mark, then a
        /// space and a dash. The toggles find positions by counting from the ends on that basis: in
        /// word". - (8 characters), the end mark is at Length-3, which is 5.
        /// </summary>
        string[] _simpleWords;

        /// <summary>
        /// These flags record which marks are currently on every entry. The toggles keep them in
        /// exclusive groups: at most one of _pesiq, _nequdda, _nequddatayim, _question_mark and
        /// _exclamation_mark is set, at most one of _quotesBefore and _gereshBefore, and at most
        /// one of _quotesAfter and _gereshAfter.
        /// </summary>
        bool _quotesBefore = false;
        bool _quotesAfter = false;
        bool _pesiq = false;
        bool _nequdda = false;
        bool _nequddatayim = false;
        bool _question_mark = false;
        bool _exclamation_mark = false;
        bool _hyphen = false;
        bool _gereshBefore = false;
        bool _gereshAfter = false;

        public List<Milla> Items { get { return _words; } }
        /// <summary>
        /// Reset to false at the start of every AddPunctuation call. It is then set true only when
        /// that call added a leading quote through the "\"" key or a leading geresh through the "'"
        /// key.
        /// </summary>
        public bool Decrease { get; private set; }

        public WordsList(List<Milla> pList)
        {
            _words = pList;
            // Built once here, so entries change only through the toggles and not if a Milla's
            // Dotted changes later.
            _simpleWords = GetSimpleWords();
        }

        private string[] GetSimpleWords()
        {
            // Index i of the array matches index i of _words, and GetWordWithSpecialChars relies
            // on that.
            string[] values = new string[_words.Count];
            for (int i = 0; i < _words.Count; i++)            
                values[i] = _words[i].Dotted;            
            return values;
        }

        public string[] GetListForView()
        {
            // Returns the live array, so a reference held by the caller also sees later toggles.
            return _simpleWords;
        }

        /// <summary>
        /// Maps a key to one toggle and returns the updated array, while a key that is not listed
        /// returns null and changes nothing. "\"2" and "'2" select the trailing quote and geresh,
        /// "\"" and "'" select the leading ones, and "-" or "–" selects the hyphen. Calling twice
        /// with the same key removes the mark again.
        /// </summary>
        public string[] AddPunctuation(string pSign)
        {
            string[] newList = null;
            Decrease = false;
            switch (pSign)
            {
                case ",":
                    newList = AddPesiq();
                    break;
                case "\"":
                    newList = AddQuotesBeforeWords();
                    // The toggle has just flipped _quotesBefore, so it is true only when the quote
                    // was added.
                    Decrease = _quotesBefore;
                    break;
                case "\"2":
                    newList = AddQuotesAfterWords();
                    break;
                // Runs both quote toggles, and each flips on its own: if only one side was on,
                // that side is removed and the other is added.
                case "\"\"":
                    newList = AddQuotesBeforeWords();
                    newList = AddQuotesAfterWords();
                    break;
                case "?":
                    newList = AddQuestionMark();
                    break;
                case ".":
                    newList = AddNekudda();
                    break;
                case ":":
                    newList = AddNekuddatayim();
                    break;
                case "!":
                    newList = AddExclamationMark();
                    break;
                case "-":
                    // Only the first character is passed, and either dash is appended in the same
                    // way.
                    newList = AddHyphen(pSign[0]);
                    break;
                // Both dashes share _hyphen, and removal cuts the last two characters whatever
                // they are, so pressing "-" and then "–" takes the hyphen off.
                case "–":
                    newList = AddHyphen(pSign[0]);
                    break;
                case "'2":
                    newList = AddGereshAfterWords();
                    break;
                case "'":
                    newList = AddGereshBeforeWords();
                    break;
            }           
            return newList;
        }


        /// <summary>
        /// Toggles a comma in the end-mark slot. With no other end mark it appends (word → word,),
        /// or, if a hyphen is on, inserts before the last two characters (word - → word, -). Any
        /// other end mark is overwritten (word. → word, and word. - → word, -) and its flag is
        /// cleared. Removal strips every comma anywhere in each entry.
        /// </summary>
        private string[] AddPesiq()
        {
            if (!_pesiq)
            {
                //ישנה הוספה, צריך להוסיף את הפסיק - באמצע, בסוף
                bool other_sign = (_nequdda || _nequddatayim || _question_mark) || _exclamation_mark;
                if (_hyphen)
                {
                    for (int i = 0; i < _simpleWords.Length; i++)
                    {
                        string newWord = _simpleWords[i];
                        if (!other_sign) _simpleWords[i] = newWord.Insert(newWord.Length - 2, ",");
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 3) + "," + newWord.Substring(newWord.Length - 2);
                    }
                    if (other_sign)
                    {
                        _nequdda = false;
                        _nequddatayim = false;
                        _question_mark = false;
                        _exclamation_mark = false;
                    }
                }
                else
                {
                    if (!other_sign) for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] += ",";
                    else
                    {
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 1) + ",";
                        _nequdda = false;
                        _nequddatayim = false;
                        _question_mark = false;
                        _exclamation_mark = false;
                    }
                }
                _pesiq = true;               
            }
            else
            {
                //ישנה הורדה של סימן הפסיק בכל המילים במערך
                for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Replace(",", string.Empty);
                _pesiq = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Same scheme as AddPesiq with a period: it replaces any other end mark, goes before the
        /// space and dash when a hyphen is on, and on removal strips every period in each entry.
        /// </summary>
        private string[] AddNekudda()
        {
            if (!_nequdda)
            {
                //ישנה הוספה, צריך להוסיף את הנקודה - באמצע, בסוף
                bool other_sign = (_pesiq || _nequddatayim || _question_mark) || _exclamation_mark;
                if (_hyphen)
                {
                    for (int i = 0; i < _simpleWords.Length; i++)
                    {
                        string newWord = _simpleWords[i];
                        if (!other_sign) _simpleWords[i] = newWord.Insert(newWord.Length - 2, ".");
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 3) + "." +
                            newWord.Substring(newWord.Length - 2);
                    }
                    if (other_sign)
                    {
                        _pesiq = false;
                        _nequddatayim = false;
                        _question_mark = false;
                        _exclamation_mark = false;
                    }
                }
                else
                {
                    if (other_sign == false)
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] += ".";
                    else
                    {
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 1) + ".";
                        _pesiq = false;
                        _nequddatayim = false;
                        _question_mark = false;
                        _exclamation_mark = false;
                    }
                }
                _nequdda = true;
            }
            else
            {
                //ישנה הורדה של סימן הנקודה בכל המילים במערך
                for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Replace(".", string.Empty);
                _nequdda = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Same scheme as AddPesiq with a colon, which replaces any other end mark; removal strips
        /// every colon in each entry.
        /// </summary>
        private string[] AddNekuddatayim()
        {
            if (!_nequddatayim)
            {
                //ישנה הוספה, צריך להוסיף את הנקודתיים - באמצע, בסוף
                bool other_sign = (_pesiq || _nequdda || _question_mark) || _exclamation_mark;
                if (_hyphen)
                {
                    for (int i = 0; i < _simpleWords.Length; i++)
                    {
                        string newWord = _simpleWords[i];
                        if (!other_sign) _simpleWords[i] = newWord.Insert(newWord.Length - 2, ":");
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 3) + ":" + newWord.Substring(newWord.Length - 2);
                    }
                    if (other_sign)
                    {
                        _nequdda = false;
                        _pesiq = false;
                        _question_mark = false;
                        _exclamation_mark = false;
                    }
                }
                else
                {
                    if (!other_sign) for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] += ":";
                    else
                    {
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 1) + ":";
                        _pesiq = false;
                        _nequdda = false;
                        _question_mark = false;
                        _exclamation_mark = false;
                    }
                }
                _nequddatayim = true;
            }
            else
            {
                //ישנה הורדה של סימן הנקודתיים בכל המילים במערך
                for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Replace(":", string.Empty);
                _nequddatayim = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Same scheme as AddPesiq with a question mark, which replaces any other end mark; removal
        /// strips every question mark in each entry.
        /// </summary>
        private string[] AddQuestionMark()
        {
            if (!_question_mark)
            {
                //ישנה הוספה, צריך להוסיף את סימן השאלה - באמצע, בסוף
                bool other_sign = (_pesiq || _nequdda || _nequddatayim) || _exclamation_mark;
                if (_hyphen)
                {
                    for (int i = 0; i < _simpleWords.Length; i++)
                    {
                        string newWord = _simpleWords[i];
                        if (!other_sign) _simpleWords[i] = newWord.Insert(newWord.Length - 2, "?");
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 3) + "?" + newWord.Substring(newWord.Length - 2);
                    }
                    if (other_sign)
                    {
                        _nequdda = false;
                        _nequddatayim = false;
                        _pesiq = false;
                        _exclamation_mark = false;
                    }
                }
                else
                {
                    if (other_sign == false)
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] += "?";
                    else
                    {
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 1) + "?";
                        _pesiq = false;
                        _nequdda = false;
                        _nequddatayim = false;
                        _exclamation_mark = false;
                    }
                }
                _question_mark = true;
            }
            else
            {
                //ישנה הורדה של סימן השאלה בכל המילים במערך
                for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Replace("?", string.Empty);
                _question_mark = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Same scheme as AddPesiq with an exclamation mark. Its other_sign test covers the other
        /// four end marks, including the question mark.
        /// </summary>
        private string[] AddExclamationMark()
        {
            if (!_exclamation_mark)
            {
                //ישנה הוספה, צריך להוסיף את סימן הקריאה - באמצע, בסוף
                bool other_sign = (_pesiq || _nequdda || _nequddatayim) || _question_mark;
                if (_hyphen)
                {
                    for (int i = 0; i < _simpleWords.Length; i++)
                    {
                        string newWord = _simpleWords[i];
                        if (!other_sign) _simpleWords[i] = newWord.Insert(newWord.Length - 2, "!");
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 3) + "!" + newWord.Substring(newWord.Length - 2);
                    }
                    if (other_sign)
                    {
                        _nequdda = false;
                        _nequddatayim = false;
                        _pesiq = false;
                        _question_mark = false;
                    }
                }
                else
                {
                    if (other_sign == false)
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] += "!";
                    else
                    {
                        for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 1) + "!";
                        _pesiq = false;
                        _nequdda = false;
                        _nequddatayim = false;
                        _question_mark = false;
                    }
                }
                _exclamation_mark = true;
            }
            else
            {
                //ישנה הורדה של סימן הקריאה בכל המילים במערך
                for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Replace("!", string.Empty);
                _exclamation_mark = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Adding appends a space and the dash (word, → word, -), so marks already present stay in
        /// front of it. Removing cuts the last two characters, which is why the other toggles place
        /// their marks before those two whenever _hyphen is set.
        /// </summary>
        private string[] AddHyphen(char pSign)
        {
            if (!_hyphen)
            {
                //הוספה של סימן מקף במדד 1-
                for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] += " " + pSign;
                _hyphen = true;
            }
            else
            {
                //הורדה של סימן מקף מהמדד האחרון במערך
                for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 2);
                _hyphen = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Toggles a leading double quote. If a leading geresh is present, the quote overwrites
        /// that first character instead of adding one ('word → "word), so there is only ever one
        /// leading mark.
        /// </summary>
        private string[] AddQuotesBeforeWords()
        {
            //הוספה של סימני גרשיים לפני מילים שמופיעים בגוף רצף הטקסט
            //ישנה הוספה של גרשיים
            if (!_quotesBefore)
            {
                //ישנה דאגה למקרה שנמצא גרש כפי שמופיע בהטסטים הבאים: ". "גנב ג, ג'
                if (_gereshBefore)
                {
                    for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = "\"" + _simpleWords[i].Substring(1);
                    _gereshBefore = false;
                }
                else
                {
                    //ישנה הוספת גרשיים בכל המילים במערך
                    for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Insert(0, "\"");
                }
                _quotesBefore = true;
            }
            else
            {
                //ישנה הורדה של גרשיים בכל המילים במערך
                for (int i = 0; i < _simpleWords.Length; i++)
                {
                    // Substring(1) drops whatever character comes first, which the flags say is
                    // the quote.
                    _simpleWords[i] = _simpleWords[i].Substring(1);
                }
                _quotesBefore = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Toggles a double quote in the trailing slot, right after the word and before any end
        /// mark or hyphen. A trailing geresh is overwritten and _gereshAfter is cleared.
        /// </summary>
        private string[] AddQuotesAfterWords()
        {
            // Computed once before either branch. When adding, it puts the quote before the end
            // mark. When removing, it locates the quote: without a hyphen it is the last
            // character, or at Length-2 with an end mark (word". → word.); with a hyphen it is at
            // Length-3, or at Length-4 with an end mark (word". - → word. -).
            bool other_sign = (_pesiq || _nequdda || _nequddatayim || _question_mark) || _exclamation_mark;
            //הוספה של סימני גרשיים אחרי מילים שמופיעים בגוף רצף הטקסט
            //ישנה הוספה של גרשיים        
            if (!_quotesAfter)
            {
                for (int i = 0; i < _simpleWords.Length; i++)
                {
                    string newWord = _simpleWords[i];
                    // Without a hyphen: word → word", word. → word".", word' → word" and word'. →
                    // word".". With a hyphen the same cases move two characters left: word - →
                    // word" -, word. - → word". -, word' - → word" - and word'. - → word". -.
                    if (!_hyphen)
                    {
                        //ישנה הוספה, צריך להוסיף את גרשיים - באמצע, בסוף
                        //כיוון ששום דבר לא מפריע - נסקוב בשני הלולאות הבאות
                        if (other_sign && !_gereshAfter) _simpleWords[i] = newWord.Insert(newWord.Length - 1, "\"");
                        else if (!other_sign && !_gereshAfter) _simpleWords[i] += "\"";
                        else if (other_sign) _simpleWords[i] = newWord.Remove(newWord.Length - 2) + "\"" + newWord.Substring(newWord.Length - 1);
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 1) + "\"";
                    }
                    else
                    {
                        //ישנה עבודה רב שלבית בשל אי האחידות בהתנהגות המידע
                        //ריצה 1: עסקיה הבטחת נאמנות" -
                        //ריצה 2: אדוני "עסקיה הבטחת נאמנות -
                        //ריצה 3: עסקיה הבטחת נאמנות' -
                        //ריצה 4: אדוני עסקיה הבטחת נאמנות' -
                        //ריצה 5: עסקיה הבטחת נאמנות. -
                        //ריצה 6: עסקיה הבטחת נאמנות? -
                        //ריצה 7: עסקיה "ס"י"ה - -        
                        if (!_gereshAfter && !other_sign) _simpleWords[i] = newWord.Insert(newWord.Length - 2, "\"");
                        else if (!other_sign) _simpleWords[i] = newWord.Remove(newWord.Length - 3) + "\"" + newWord.Substring(newWord.Length - 2);
                        else if (!_gereshAfter) _simpleWords[i] = newWord.Insert(newWord.Length - 3, "\"");
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 4) + "\"" + newWord.Substring(newWord.Length - 3);
                    }
                }
                // Any geresh in the trailing slot was overwritten above, so its flag is cleared.
                _gereshAfter = false;
                _quotesAfter = true;
            }
            else
            {
                //ישנה הורדה של גרשיים בכל המילים במערך
                if (!_hyphen)
                {
                    //כיוון ששום דבר לא מונע, ניתן להתייחס לכל המילים באותו אופן...
                    for (int i = 0; i < _simpleWords.Length; i++)
                        if (!other_sign) _simpleWords[i] = _simpleWords[i].Substring(0,
                            _simpleWords[i].Length - 1);
                        else _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 2, 1);
                }
                else
                {
                    //ישנה עבודה רב שלבית בשל אי האחידות בהתנהגות המידע
                    //ריצה 1: עסקיה "הבטחת נאמנות -
                    //ריצה 2: אדוני עסקיה הבטחת נאמנות' -
                    //ריצה 3: עסקיה הבטחת נאמנות. -
                    //ריצה 4: עסקיה הבטחת נאמנות? -
                    //ריצה 5: עסקיה "ס"י"ה - -        
                    for (int i = 0; i < _simpleWords.Length; i++)
                        if (!other_sign) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 3, 1);
                        else _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 4, 1);
                }
                _quotesAfter = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Mirror of AddQuotesBeforeWords with a geresh: it overwrites a leading quote ("word →
        /// 'word) and clears _quotesBefore, and removal drops the first character.
        /// </summary>
        private string[] AddGereshBeforeWords()
        {
            //הוספה של סימן גרש לפני מילים שמופיעים בגוף רצף הטקסט
            //ישנה הוספה של גרש
            if (!_gereshBefore)
            {
                //ישנה דאגה למקרה שנמצא גרשיים כפי שמופיע בהטסטים הבאים: ". 'גנב ג", ג'
                if (_quotesBefore)
                {
                    for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = "'" + _simpleWords[i].Substring(1);
                    _quotesBefore = false;
                }
                else
                {
                    //ישנה הוספת גרש בכל המילים במערך
                    for (int i = 0; i < _simpleWords.Length; i++) _simpleWords[i] = _simpleWords[i].Insert(0, "'");
                }
                // Set on every add, whether the geresh was inserted or replaced a quote.
                Decrease = true;
                _gereshBefore = true;
            }
            else
            {
                //ישנה הורדה של גרש בכל המילים במערך
                for (int i = 0; i < _simpleWords.Length; i++)
                {
                    _simpleWords[i] = _simpleWords[i].Substring(1);
                }
                _gereshBefore = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Mirror of AddQuotesAfterWords with a geresh in the trailing slot. It goes before any end
        /// mark and the space and dash (word. - → word'. -), overwrites a trailing quote and clears
        /// _quotesAfter, and removal finds it at the same positions by using other_sign and
        /// _hyphen.
        /// </summary>
        private string[] AddGereshAfterWords()
        {
            bool other_sign = (_pesiq || _nequdda || _nequddatayim || _question_mark) || _exclamation_mark;
            //הוספה של סימן גרש אחרי מילים שמופיעים בגוף רצף הטקסט
            //ישנה הוספה של גרש        
            if (!_gereshAfter)
            {
                for (int i = 0; i < _simpleWords.Length; i++)
                {
                    string newWord = _simpleWords[i];
                    if (!_hyphen)
                    {
                        //ישנה הוספה, צריך להוסיף את הגרש - באמצע, בסוף
                        //כיוון ששום דבר לא מפריע - נסקוב בשני הלולאות הבאות
                        if (other_sign && !_quotesAfter) _simpleWords[i] = newWord.Insert(newWord.Length - 1, "'");
                        else if (!other_sign && !_quotesAfter) _simpleWords[i] += "'";
                        else if (other_sign) _simpleWords[i] = newWord.Remove(newWord.Length - 2) + "'" + newWord.Substring(newWord.Length - 1);
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 1) + "'";
                    }
                    else
                    {
                        //ישנה עבודה רב שלבית בשל אי האחידות בהתנהגות המידע
                        //ריצה 1: עסקיה הבטחת נאמנות - '
                        //ריצה 2: אדוני עסקיה הבטחת נאמנות" -
                        //ריצה 3: אדוני "עסקיה הבטחת נאמנות"2 -
                        //ריצה 4: עסקיה הבטחת נאמנות. -'
                        //ריצה 5: עסקיה הבטחת נאמנות? - ' 
                        //ריצה 6: עסקיה "ס"י"ה - '
                        if (!_quotesAfter && !other_sign) _simpleWords[i] = newWord.Insert(newWord.Length - 2, "'");
                        else if (!other_sign) _simpleWords[i] = newWord.Remove(newWord.Length - 3) + "'" + newWord.Substring(newWord.Length - 2);
                        else if (!_quotesAfter) _simpleWords[i] = newWord.Insert(newWord.Length - 3, "'");
                        else _simpleWords[i] = newWord.Remove(newWord.Length - 4) + "'" + newWord.Substring(newWord.Length - 3);
                    }
                }
                // Any trailing quote was replaced above, so its flag is cleared.
                _quotesAfter = false;
                _gereshAfter = true;
            }
            else
            {
                //ישנה הורדה של גרש בכל המילים במערך
                if (!_hyphen)
                {
                    //כיוון ששום דבר לא מונע, ניתן להתייחס לכל המילים באותו אופן...
                    for (int i = 0; i < _simpleWords.Length; i++)
                        if (!other_sign) _simpleWords[i] = _simpleWords[i].Substring(0,
                            _simpleWords[i].Length - 1);
                        else _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 2, 1);
                }
                else
                {
                    //ישנה עבודה רב שלבית בשל אי האחידות בהתנהגות המידע
                    //ריצה 1: עסקיה הבטחת נאמנות' -
                    //ריצה 2: אדוני עסקיה הבטחת נאמנות" -
                    //ריצה 3: אדוני "עסקיה הבטחת נאמנות' -
                    //ריצה 4: עסקיה הבטחת נאמנות. -
                    //ריצה 5: עסקיה הבטחת נאמנות? - ' 
                    //ריצה 6: עסקיה "ס"י"ה - '
                    for (int i = 0; i < _simpleWords.Length; i++)
                        if (!other_sign) _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 3, 1);
                        else _simpleWords[i] = _simpleWords[i].Remove(_simpleWords[i].Length - 4, 1);
                }
                _gereshAfter = false;
            }
            return _simpleWords;
        }

        /// <summary>
        /// Returns the decorated entry at pSelectedWordIndex, adjusted to the undotted word
        /// pNotDottedWord, which must be non-empty. For Full words, if pNotDottedWord ends with a
        /// geresh, or has one just before a final . , : ? or !, and the entry lacks it there, the
        /// geresh is added at that place. For example, with pNotDottedWord abc', and entry xyz, the
        /// insert at Length-1 gives xyz',.
        /// </summary>
        public string GetWordWithSpecialChars(int pSelectedWordIndex, string pNotDottedWord)
        {
            //יתכן שמילת הגרשיים והגרשיים תופחת בשל שימוש בסימנים מיוחדים
            //כמו גריש, גרשיים, פסיק, נקודה ועוד
            string wholeWord = _simpleWords[pSelectedWordIndex];
            if (pNotDottedWord.Last() == '\'' && wholeWord.Last() != '\'' && Items[pSelectedWordIndex].Shiyuch == שיוך.Full)
            {               
                wholeWord += "'";               
            }
            else if (".,:?!".Contains(pNotDottedWord.Last()) && pNotDottedWord[pNotDottedWord.Length-2] == '\'' && wholeWord[wholeWord.Length-2] != '\'' && Items[pSelectedWordIndex].Shiyuch == שיוך.Full) 
            {                
                wholeWord = wholeWord.Insert(wholeWord.Length-1, "'");
            }
            // Words whose Shiyuch is RasheTevoth or Bituy skip Milla.GetWordWithSpecialChars and
            // keep the entry as built above.
            if (_words[pSelectedWordIndex].Shiyuch != שיוך.RasheTevoth && !(_words[pSelectedWordIndex].Shiyuch == שיוך.Bituy))
            {
                wholeWord = Milla.GetWordWithSpecialChars(wholeWord, pNotDottedWord);
            }           
            return wholeWord;
        }
    }
}
