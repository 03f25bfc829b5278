namespace Nikkud
{
        /// <summary>
        /// Members are in the same order as Gizra, so a cast between the two by ordinal only holds
        /// while both lists stay aligned; Naa there sits where כפולים sits here.
        /// </summary>
        public enum גזרה
        {
            שלם,
            חפן,
            חפיץ,
            נלה,
            מרובע,
            נעו,
            כפולים, // לע יוצא מהכלל
            נפי,
            חפן_נלה,
            נפי_נלה
        }

        /// <summary>
        /// Ordered as Zeman, member for member; inserting or moving a value here without doing the
        /// same there changes what an int cast maps to.
        /// </summary>
        public enum זמן
        {
            עבר, בינוני,
            עתיד, ציווי,
            שם_הפועל, שם_פעולה, מקור_נטוי
        }

        /// <summary>
        /// Same seven stems in the same order as Binyan.
        /// </summary>
        public enum בנין
        {
            קל, נפעל, הפעיל, הופעל, פיעל, פועל, התפעל
        }

        public enum KalType
        {
            Paal, // קמץ-חולם:  ת- 
            Pael, // קמץ-קמץ:  ת- פ־ 
            Paol // קמץ-חטף+חולם:  ת- פ־ ל
        }

        // e.g. 'פרחח' is verifiably a 'Noun' (no verb form available 
        // in any Biblical book) but verifiably 'Adjective' where it
        // is said of something or someone: "פורחת פרחח" where we 
        // don't encounter the word "פורח" per se.
        public enum Sug
        {
            Poal,
            Shem,
            ToarHaPoal,
            TanachMilla // is a milla encountered in Tanach
        }

        /// <summary>
        /// Same sixteen persons in the same order as Guf, from אין at 0 through רבות at 15.
        /// </summary>
        public enum גוף
        {
            /// <summary>
            /// אין and הטיה come first, so a default-initialised value reads as אין.
            /// </summary>
            אין, הטיה, // N/A, such as 'ללדת' - 'להתנהג', 'ליכול'...
            מדבר, מדברים,
            נוכח, נוכחת, נוכחים, נוכחות,
            נסתר, נסתרת, נסתרים, נסתרות,
            יחיד, יחידה, רבים, רבות
        }

        public enum שיוך
        {
            Full, Kisur, Bituy, RasheTevoth
        }

        public enum NounGizra
        {
        }

        public enum Language
        {
            Hebrew, English
        }

        public enum HafanType
        {
            Yifal, Yifel, Yifol
        }

        /// <summary>
        /// The default of this enum is Shalem, so a WordStruct that was never set reports Shalem.
        /// </summary>
        public enum Gizra
        {
            Shalem,
            Hafan,
            Hafis,
            Nala,
            Meruba,
            Nau,
            Naa,
            Nafi,
            HafanNala,
            NafiNala
        }

        public enum Zeman
        {
            Avar, Benoni,
            Atid, Sivuy,
            ShemHapoal, ShemPeula, MaqorNatuy
        }

        /// <summary>
        /// Kal is 0 and therefore the default stem of an unset WordStruct.
        /// </summary>
        public enum Binyan {
            Kal,
            Nifal, Hifil, Hufal,
            Piel, Pual,
            Hitpael
        }

        /// <summary>
        /// None is 0 and is what an unset WordStruct holds for its person.
        /// </summary>
        public enum Guf
        {
            None,
            Hattaya,
            Medabber, Medabberim, 
            Nocheah, Nochahat, Nochehim, Nochehot,
            Nistar, Nisteret, Nistarim, Nistarot,
            Yahid, Yehida, 
            Rabbim, Rabbot
        }
}
