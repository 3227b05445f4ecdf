/*
 * Maps each supported LanguageID to a fixed language name and throws NotSupportedException for any
 * other value, so every language added to the enum needs a matching case here.
 */
namespace Sigma.Model.Localization
{
    using System;

    using Data;

    /// <summary>
    /// 
    /// </summary>
    public static class LanguageDictionary
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetCurrentStringLanguageFromLanguageIdEnum( LanguageID id )
        {
            switch ( id )
            {
                case LanguageID.ID_Chinese:
                    return "Chinese";

                case LanguageID.ID_Czech:
                    return "Czech";

                case LanguageID.ID_English:
                    return "English";

                case LanguageID.ID_Finnish:
                    return "Finnish";

                case LanguageID.ID_French:
                    return "French";

                case LanguageID.ID_German:
                    return "German";

                case LanguageID.ID_Italian:
                    return "Italian";

                case LanguageID.ID_Japanese:
                    return "Japanese";

                case LanguageID.ID_Korean:
                    return "Korean";

                // Polska and Svenska are returned in the language's own name, unlike the English
                // names of the other cases, so code comparing these strings must use these exact
                // spellings.
                case LanguageID.ID_Polska:
                    return "Polska";

                case LanguageID.ID_Portuguese:
                    return "Portuguese";

                case LanguageID.ID_Russian:
                    return "Russian";

                case LanguageID.ID_Spanish:
                    return "Spanish";

                case LanguageID.ID_Svenska:
                    return "Svenska";

                // Traditional Chinese maps to the short form "TChinese", not a full name.
                case LanguageID.ID_TraditionalChinese:
                    return "TChinese";

                case LanguageID.ID_Turkish:
                    return "Turkish";

                case LanguageID.ID_Hungarian:
                    return "Hungarian";
                    
                // Any value without a case, including an integer cast to LanguageID that names no
                // member, ends here.
                default:
                    throw new NotSupportedException();
            }
        }

    }
}
