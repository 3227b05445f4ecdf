namespace Sigma.Model.Localization
{
    using System.Resources;

    using Data;

    /// <summary>
    /// 
    /// </summary>
    public abstract class ABaseLanguageManager
    {
        /// <summary>
        /// 
        /// </summary>
        protected ABaseLanguageManager()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public static string GetCurrentFontString( FontTypeE f )
        {
            // Only these four font types have their own face names. Every other value, including
            // new enum members, falls back to Arial.
            if ( f == FontTypeE.GULIM )
                return "Gulim";
            if ( f == FontTypeE.SIMSUN )
                return "SimSun";
            if ( f == FontTypeE.MSGOTHIC )
                return "MS Gothic";
            if (f == FontTypeE.MINGLIU)
                return "MingLiU";

            return "Arial";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public abstract bool ChangeLanguage( LanguageID id );
        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public abstract string GetString( LanguageKey key );
        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public abstract string GetString(LanguageKey key, int len);
        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="doTrim"></param>
        /// <returns></returns>
        public abstract string GetString( LanguageKey key, bool doTrim );
        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="doTrim"></param>
        /// <param name="enableLenTrimming"></param>
        /// <returns></returns>
        public abstract string GetString(LanguageKey key, bool doTrim, bool enableLenTrimming);
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public abstract string GetCurrentFontString();
        /// <summary>
        /// 
        /// </summary>
        public abstract void StringArrayCleanUp();
    }
}
