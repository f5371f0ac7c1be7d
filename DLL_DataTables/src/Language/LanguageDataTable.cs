/*
 * Keeps language rows, each with a language value, a display name and a font name, in one public
 * list that callers fill and scan directly. Optimize only sets bOpti, and Valid throws when bValid
 * is true.
 */
using System;
using System.Collections.Generic;

using DLL_Common.Adventure;
using DLL_Common.Enums;

namespace DLL_DataTables.Language
{
    public class LanguageConsts
    {
        public SystemLanguage language;
        public string languagename;
        public string fontname;
    }

    /// <summary>
    /// Language rows, used as a plain list with no index.
    /// </summary>
    public class Language_DataTable
    {
        /// <summary>
        /// No index is built over this list, and repeated language values are kept as they are.
        /// </summary>
        public List<LanguageConsts> language = new List<LanguageConsts>();
        
        protected bool bOpti = false;
        protected bool bValid = false;

        public void Optimize()
        {
            if (bOpti)
                return;

            bOpti = true;
        }

        public void Valid()
        {
            if ( bValid )
                throw new Exception("Language_DataTable Valid");
        }
    }
}
