/*
 * Converts text into forms usable as file names. ToWindows removes or swaps characters that
 * Windows rejects in file names. ToKatakana uses Visual Basic's StrConv to turn hiragana into
 * katakana and then into half-width characters, and then applies a similar cleanup. ToRoman
 * romanizes half-width katakana by looking up sequences of one to four characters, and the longest
 * listed sequence wins. The methods share no state. ToRoman's tables are written in half-width
 * katakana with the voiced marks as separate characters, which is the form ToKatakana produces.
 * Hiragana or full-width katakana passed straight to ToRoman match nothing and are dropped.
 */
using Microsoft.VisualBasic;

namespace From_iTunes.Extracter
{
    /// <summary>
    /// Has no fields, so every method depends only on its argument and returns a new string. One
    /// instance can serve any number of calls in any order.
    /// </summary>
    public class StringConvert
    {
        /// <summary>
        /// Windows対応のファイル名に変換する
        /// </summary>
        /// <param name="inString">対象となる文字列</param>
        /// <returns>String</returns>
        public string ToWindows(string inString)
        {
            // A null argument throws on the first Replace, and an empty string comes back empty.
            // No replacement produces a character that a later line replaces, so the order of
            // these lines does not change the result.
            string outString = inString;
            // The nine characters handled here are the ones Windows forbids in file names.
            // Backslash, slash and the angle brackets get look-alike substitutes, and the other
            // five are deleted. For example, "AC/DC: Live?" becomes "AC･DC Live".
            outString = outString.Replace("\\", "$");
            outString = outString.Replace("/", "･");
            outString = outString.Replace("<", "(");
            outString = outString.Replace(">", ")");
            outString = outString.Replace("\"", "");
            outString = outString.Replace("*", "");
            outString = outString.Replace("?", "");
            outString = outString.Replace(":", "");
            outString = outString.Replace("|", "");
            // These bracket variants become full-width lenticular, tortoise-shell and square
            // brackets, and the wave dash becomes a full-width tilde. The results stay wide,
            // unlike ToKatakana, which maps the same characters to ASCII.
            outString = outString.Replace("〖", "【");
            outString = outString.Replace("〗", "】");
            outString = outString.Replace("〘", "〔");
            outString = outString.Replace("〙", "〕");
            outString = outString.Replace("〚", "［");
            outString = outString.Replace("〛", "］");
            outString = outString.Replace("〜", "～");
            return outString;
        }

        /// <summary>
        /// Produces half-width katakana that has also had the file-name cleanup applied. This is
        /// the input form that ToRoman's lookup tables are written in.
        /// </summary>
        public string ToKatakana(string inString)
        {
            string outString = null;

            // StrConv with Katakana turns hiragana into katakana, and Narrow then turns wide
            // characters into half-width ones. A voiced kana splits into two characters, for
            // example "が" becomes "ガ" and then "ｶﾞ", which is the pair that ToRoman's
            // two-character table matches.
            outString = Strings.StrConv(inString, VbStrConv.Katakana);
            outString = Strings.StrConv(outString, VbStrConv.Narrow);

            // The cleanup runs after Narrow so that full-width forms of forbidden characters, once
            // narrowed to ASCII, are removed as well. For example, "？" becomes "?" and is then
            // deleted. Every replacement text used in this method ($, ･, (, ), ', C, [, ] and -)
            // is in ToRoman's pass-through list, so these results survive romanization.
            outString = outString.Replace("\\", "$");
            outString = outString.Replace("/", "･");
            outString = outString.Replace("<", "(");
            outString = outString.Replace(">", ")");
            outString = outString.Replace("\"", "");
            outString = outString.Replace("*", "");
            outString = outString.Replace("?", "");
            outString = outString.Replace(":", "");
            outString = outString.Replace("|", "");
            // The ellipsis, degree sign and Celsius sign are spelled out with half-width
            // characters. For example, "20℃…" becomes "20'C･･･".
            outString = outString.Replace("…", "･･･");
            outString = outString.Replace("°", "'");
            outString = outString.Replace("℃", "'C");
            // All three bracket pairs collapse to ASCII square brackets, and the wave dash becomes
            // a hyphen.
            outString = outString.Replace("〖", "[");
            outString = outString.Replace("〗", "]");
            outString = outString.Replace("〘", "[");
            outString = outString.Replace("〙", "]");
            outString = outString.Replace("〚", "[");
            outString = outString.Replace("〛", "]");
            outString = outString.Replace("〜", "-");

            return outString;
        }

        /// <summary>
        /// Walks the input from left to right. At each position it tries the pass-through list,
        /// then one-, two-, three- and four-character tables, and each later match overwrites
        /// thisChar, so the longest listed sequence wins. loopSkipNum records how many extra input
        /// characters that match consumed. A character matched by nothing adds nothing to the
        /// output and is lost.
        /// </summary>
        public string ToRoman(string inString)
        {
            // outString is only extended in the loop's iterator. An empty input never enters the
            // loop, so the method returns null rather than an empty string. A null input throws at
            // inString.Length.
            string outString = null;
            // Holds the number of input characters after position i that the current match
            // consumed. It ranges from 0 for a single character up to 3 for a four-character
            // sequence.
            int loopSkipNum = 0;
            string thisChar = null;
            // Characters in this list are copied as they are: ASCII letters, digits, space, the
            // listed punctuation, the half-width middle dot, the semi-voiced mark and the
            // half-width corner brackets. Anything outside it with no kana mapping is dropped,
            // such as / : ; " full-width letters, hiragana or kanji.
            string romanList = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz _-'()+=`&$!#%@~^[]{}.,･ﾟ｢｣";

            // The iterator appends the match and then advances by 1 plus loopSkipNum. Appending
            // null adds nothing. Trace for "ｷｬﾝﾌﾟ": at i=0 "ｷ" gives "Ki", "ｷｬ" overwrites it with
            // "Kya" and skip 1, so i becomes 2. At i=2 "ﾝ" gives "n", "ﾝﾌﾟ" overwrites it with
            // "mPu" and skip 2, so i becomes 5 and the loop ends. The result is "KyamPu".
            for (int i = 0; i < inString.Length; outString += thisChar, i += loopSkipNum, i++)
            {
                // Both values must be cleared on every pass. Otherwise an unmatched character
                // would repeat the previous output, and the previous skip would be applied again.
                thisChar = null;
                loopSkipNum = 0;

                // ASCII文字のチェック
                for (int j=0; j<romanList.Length; j++)
                {
                    // The scan has no break, but each character appears only once in the list, so
                    // at most one assignment happens.
                    if (inString[i] == romanList[j])
                    {
                        thisChar = romanList.Substring(j, 1);
                    }
                }

                // カタカナ1文字のチェック
                string inChar = inString.Substring(i, 1);
                // Only full kana are listed here. Small kana, the voiced mark ﾞ and the
                // prolonged-sound mark ｰ are absent, so they are dropped when they stand alone.
                // For example, "ｶｰ" gives "Ka" and a lone "ﾞ" vanishes.
                switch (inChar)
                {
                    case "ｱ": thisChar = "A"; break;
                    case "ｲ": thisChar = "I"; break;
                    case "ｳ": thisChar = "U"; break;
                    case "ｴ": thisChar = "E"; break;
                    case "ｵ": thisChar = "O"; break;
                    case "ｶ": thisChar = "Ka"; break;
                    case "ｷ": thisChar = "Ki"; break;
                    case "ｸ": thisChar = "Ku"; break;
                    case "ｹ": thisChar = "Ke"; break;
                    case "ｺ": thisChar = "Ko"; break;
                    case "ｻ": thisChar = "Sa"; break;
                    case "ｼ": thisChar = "Shi"; break;
                    case "ｽ": thisChar = "Su"; break;
                    case "ｾ": thisChar = "Se"; break;
                    case "ｿ": thisChar = "So"; break;
                    case "ﾀ": thisChar = "Ta"; break;
                    case "ﾁ": thisChar = "Chi"; break;
                    case "ﾂ": thisChar = "Tsu"; break;
                    case "ﾃ": thisChar = "Te"; break;
                    case "ﾄ": thisChar = "To"; break;
                    case "ﾅ": thisChar = "Na"; break;
                    case "ﾆ": thisChar = "Ni"; break;
                    case "ﾇ": thisChar = "Nu"; break;
                    case "ﾈ": thisChar = "Ne"; break;
                    case "ﾉ": thisChar = "No"; break;
                    case "ﾊ": thisChar = "Ha"; break;
                    case "ﾋ": thisChar = "Hi"; break;
                    case "ﾌ": thisChar = "Fu"; break;
                    case "ﾍ": thisChar = "He"; break;
                    case "ﾎ": thisChar = "Ho"; break;
                    case "ﾏ": thisChar = "Ma"; break;
                    case "ﾐ": thisChar = "Mi"; break;
                    case "ﾑ": thisChar = "Mu"; break;
                    case "ﾒ": thisChar = "Me"; break;
                    case "ﾓ": thisChar = "Mo"; break;
                    case "ﾔ": thisChar = "Ya"; break;
                    case "ﾕ": thisChar = "Yu"; break;
                    case "ﾖ": thisChar = "Yo"; break;
                    case "ﾗ": thisChar = "Ra"; break;
                    case "ﾘ": thisChar = "Ri"; break;
                    case "ﾙ": thisChar = "Ru"; break;
                    case "ﾚ": thisChar = "Re"; break;
                    case "ﾛ": thisChar = "Ro"; break;
                    case "ﾜ": thisChar = "Wa"; break;
                    case "ｦ": thisChar = "O"; break;
                    // ﾝ alone gives a lowercase "n", while syllables are capitalized. Before the
                    // ma row and before voiced or semi-voiced ha-row kana, the longer tables
                    // replace it with "m" plus the syllable.
                    case "ﾝ": thisChar = "n"; break;
                }

                // カタカナ2文字のチェック
                if (i < inString.Length - 1)
                {
                    string inChar2 = inString.Substring(i, 2);
                    switch (inChar2)
                    {
                        // Each match sets loopSkipNum to 1 so that the voiced mark or small kana
                        // after the base kana is consumed and not emitted again. ﾁﾞ and ﾂﾞ give
                        // the same "Ji" and "Zu" as ｼﾞ and ｽﾞ.
                        case "ｶﾞ": thisChar = "Ga"; loopSkipNum = 1; break;
                        case "ｷﾞ": thisChar = "Gi"; loopSkipNum = 1; break;
                        case "ｸﾞ": thisChar = "Gu"; loopSkipNum = 1; break;
                        case "ｹﾞ": thisChar = "Ge"; loopSkipNum = 1; break;
                        case "ｺﾞ": thisChar = "Go"; loopSkipNum = 1; break;
                        case "ｻﾞ": thisChar = "Za"; loopSkipNum = 1; break;
                        case "ｼﾞ": thisChar = "Ji"; loopSkipNum = 1; break;
                        case "ｽﾞ": thisChar = "Zu"; loopSkipNum = 1; break;
                        case "ｾﾞ": thisChar = "Ze"; loopSkipNum = 1; break;
                        case "ｿﾞ": thisChar = "Zo"; loopSkipNum = 1; break;
                        case "ﾀﾞ": thisChar = "Da"; loopSkipNum = 1; break;
                        case "ﾁﾞ": thisChar = "Ji"; loopSkipNum = 1; break;
                        case "ﾂﾞ": thisChar = "Zu"; loopSkipNum = 1; break;
                        case "ﾃﾞ": thisChar = "De"; loopSkipNum = 1; break;
                        case "ﾄﾞ": thisChar = "Do"; loopSkipNum = 1; break;
                        case "ﾊﾞ": thisChar = "Ba"; loopSkipNum = 1; break;
                        case "ﾋﾞ": thisChar = "Bi"; loopSkipNum = 1; break;
                        case "ﾌﾞ": thisChar = "Bu"; loopSkipNum = 1; break;
                        case "ﾍﾞ": thisChar = "Be"; loopSkipNum = 1; break;
                        case "ﾎﾞ": thisChar = "Bo"; loopSkipNum = 1; break;
                        case "ﾊﾟ": thisChar = "Pa"; loopSkipNum = 1; break;
                        case "ﾋﾟ": thisChar = "Pi"; loopSkipNum = 1; break;
                        case "ﾌﾟ": thisChar = "Pu"; loopSkipNum = 1; break;
                        case "ﾍﾟ": thisChar = "Pe"; loopSkipNum = 1; break;
                        case "ﾎﾟ": thisChar = "Po"; loopSkipNum = 1; break;
                        case "ｳﾞ": thisChar = "Vu"; loopSkipNum = 1; break;
                        case "ｷｬ": thisChar = "Kya"; loopSkipNum = 1; break;
                        case "ｷｭ": thisChar = "Kyu"; loopSkipNum = 1; break;
                        case "ｷｮ": thisChar = "Kyo"; loopSkipNum = 1; break;
                        case "ｼｬ": thisChar = "Sha"; loopSkipNum = 1; break;
                        case "ｼｭ": thisChar = "Shu"; loopSkipNum = 1; break;
                        case "ｼｪ": thisChar = "She"; loopSkipNum = 1; break;
                        case "ｼｮ": thisChar = "Sho"; loopSkipNum = 1; break;
                        case "ﾁｬ": thisChar = "Cha"; loopSkipNum = 1; break;
                        case "ﾁｭ": thisChar = "Chu"; loopSkipNum = 1; break;
                        case "ﾁｪ": thisChar = "Che"; loopSkipNum = 1; break;
                        case "ﾁｮ": thisChar = "Cho"; loopSkipNum = 1; break;
                        case "ﾆｬ": thisChar = "Nya"; loopSkipNum = 1; break;
                        case "ﾆｭ": thisChar = "Nyu"; loopSkipNum = 1; break;
                        case "ﾆｮ": thisChar = "Nyo"; loopSkipNum = 1; break;
                        case "ﾋｬ": thisChar = "Hya"; loopSkipNum = 1; break;
                        case "ﾋｭ": thisChar = "Hyu"; loopSkipNum = 1; break;
                        case "ﾋｮ": thisChar = "Hyo"; loopSkipNum = 1; break;
                        case "ﾐｬ": thisChar = "Mya"; loopSkipNum = 1; break;
                        case "ﾐｭ": thisChar = "Myu"; loopSkipNum = 1; break;
                        case "ﾐｮ": thisChar = "Myo"; loopSkipNum = 1; break;
                        case "ﾘｬ": thisChar = "Rya"; loopSkipNum = 1; break;
                        case "ﾘｭ": thisChar = "Ryu"; loopSkipNum = 1; break;
                        case "ﾘｮ": thisChar = "Ryo"; loopSkipNum = 1; break;
                        case "ｳｨ": thisChar = "Wi"; loopSkipNum = 1; break;
                        case "ｳｪ": thisChar = "We"; loopSkipNum = 1; break;
                        case "ｳｫ": thisChar = "Wo"; loopSkipNum = 1; break;
                        case "ｸｧ": thisChar = "Qa"; loopSkipNum = 1; break;
                        case "ｸｨ": thisChar = "Qi"; loopSkipNum = 1; break;
                        case "ｸｪ": thisChar = "Qe"; loopSkipNum = 1; break;
                        case "ｸｫ": thisChar = "Qo"; loopSkipNum = 1; break;
                        case "ｽｨ": thisChar = "Si"; loopSkipNum = 1; break;
                        case "ﾃｨ": thisChar = "Ti"; loopSkipNum = 1; break;
                        case "ﾄｩ": thisChar = "Tu"; loopSkipNum = 1; break;
                        case "ﾂｧ": thisChar = "Tsa"; loopSkipNum = 1; break;
                        case "ﾂｨ": thisChar = "Tsi"; loopSkipNum = 1; break;
                        case "ﾂｪ": thisChar = "Tse"; loopSkipNum = 1; break;
                        case "ﾂｫ": thisChar = "Tso"; loopSkipNum = 1; break;
                        case "ﾌｧ": thisChar = "Fa"; loopSkipNum = 1; break;
                        case "ﾌｨ": thisChar = "Fi"; loopSkipNum = 1; break;
                        case "ﾌｪ": thisChar = "Fe"; loopSkipNum = 1; break;
                        case "ﾌｫ": thisChar = "Fo"; loopSkipNum = 1; break;
                        // ﾝ before a ma-row kana is written as "m" and the capitalized syllable,
                        // for example "ﾝﾏ" becomes "mMa".
                        case "ﾝﾏ": thisChar = "mMa"; loopSkipNum = 1; break;
                        case "ﾝﾐ": thisChar = "mMi"; loopSkipNum = 1; break;
                        case "ﾝﾑ": thisChar = "mMu"; loopSkipNum = 1; break;
                        case "ﾝﾒ": thisChar = "mMe"; loopSkipNum = 1; break;
                        case "ﾝﾓ": thisChar = "mMo"; loopSkipNum = 1; break;
                        // ｯ before a kana doubles that syllable's first letter, with the capital
                        // on the first copy: "ｯｶ" becomes "Kka" and "ｯﾁ" becomes "Tchi". Before a
                        // kana that is not listed, such as a vowel or a na-row kana, nothing
                        // matches, so the ｯ is dropped and the next character is handled on its
                        // own.
                        case "ｯｶ": thisChar = "Kka"; loopSkipNum = 1; break;
                        case "ｯｷ": thisChar = "Kki"; loopSkipNum = 1; break;
                        case "ｯｸ": thisChar = "Kku"; loopSkipNum = 1; break;
                        case "ｯｹ": thisChar = "Kke"; loopSkipNum = 1; break;
                        case "ｯｺ": thisChar = "Kko"; loopSkipNum = 1; break;
                        case "ｯｻ": thisChar = "Ssa"; loopSkipNum = 1; break;
                        case "ｯｼ": thisChar = "Sshi"; loopSkipNum = 1; break;
                        case "ｯｽ": thisChar = "Ssu"; loopSkipNum = 1; break;
                        case "ｯｾ": thisChar = "Sse"; loopSkipNum = 1; break;
                        case "ｯｿ": thisChar = "Sso"; loopSkipNum = 1; break;
                        case "ｯﾀ": thisChar = "Tta"; loopSkipNum = 1; break;
                        case "ｯﾁ": thisChar = "Tchi"; loopSkipNum = 1; break;
                        case "ｯﾂ": thisChar = "Ttsu"; loopSkipNum = 1; break;
                        case "ｯﾃ": thisChar = "Tte"; loopSkipNum = 1; break;
                        case "ｯﾄ": thisChar = "Tto"; loopSkipNum = 1; break;
                        case "ｯﾊ": thisChar = "Hha"; loopSkipNum = 1; break;
                        case "ｯﾋ": thisChar = "Hhi"; loopSkipNum = 1; break;
                        case "ｯﾌ": thisChar = "Ffu"; loopSkipNum = 1; break;
                        case "ｯﾍ": thisChar = "Hhe"; loopSkipNum = 1; break;
                        case "ｯﾎ": thisChar = "Hho"; loopSkipNum = 1; break;
                        case "ｯﾗ": thisChar = "Rra"; loopSkipNum = 1; break;
                        case "ｯﾘ": thisChar = "Rri"; loopSkipNum = 1; break;
                        case "ｯﾙ": thisChar = "Rru"; loopSkipNum = 1; break;
                        case "ｯﾚ": thisChar = "Rre"; loopSkipNum = 1; break;
                        case "ｯﾛ": thisChar = "Rro"; loopSkipNum = 1; break;
                    }
                }

                // 例外チェック
                if (i < inString.Length - 2)
                {
                    string inChar3 = inString.Substring(i, 3);
                    switch (inChar3)
                    {
                        // The exclamation forms consume the "!" as well (skip 2) and write it
                        // themselves, so "ｵｰ!" becomes "Oh!". Without a following "!" or space,
                        // "ｱｰ" gives "A" and the ｰ is dropped. This also happens at the end of the
                        // string, where this check does not run.
                        case "ｱｰ!": thisChar = "Ah!"; loopSkipNum = 2; break;
                        case "ｵｰ!": thisChar = "Oh!"; loopSkipNum = 2; break;
                        case "ｱｱ!": thisChar = "Ah!"; loopSkipNum = 2; break;
                        case "ｵｵ!": thisChar = "Oh!"; loopSkipNum = 2; break;
                        // The space forms skip only 1, so the space stays in the input and is
                        // copied on the next pass from the pass-through list. For example, "ｱｰ ﾈ"
                        // becomes "Ah Ne".
                        case "ｱｰ ": thisChar = "Ah"; loopSkipNum = 1; break;
                        case "ｵｰ ": thisChar = "Oh"; loopSkipNum = 1; break;
                    }

                    // This reads the same three characters again. Its cases share no key with the
                    // switch above, so at most one of the two switches assigns.
                    string inChar3_2 = inString.Substring(i, 3);
                    switch (inChar3_2)
                    {
                        // Each entry is a voiced kana followed by a small kana, and the whole
                        // three-character group is consumed.
                        case "ｷﾞｬ": thisChar = "Gya"; loopSkipNum = 2; break;
                        case "ｷﾞｭ": thisChar = "Gyu"; loopSkipNum = 2; break;
                        case "ｷﾞｮ": thisChar = "Gyo"; loopSkipNum = 2; break;
                        case "ｼﾞｬ": thisChar = "Ja"; loopSkipNum = 2; break;
                        case "ｼﾞｭ": thisChar = "Ju"; loopSkipNum = 2; break;
                        case "ｼﾞｪ": thisChar = "Je"; loopSkipNum = 2; break;
                        case "ｼﾞｮ": thisChar = "Jo"; loopSkipNum = 2; break;
                        case "ﾃﾞｬ": thisChar = "Dya"; loopSkipNum = 2; break;
                        case "ﾃﾞｭ": thisChar = "Dyu"; loopSkipNum = 2; break;
                        case "ﾃﾞｮ": thisChar = "Dyo"; loopSkipNum = 2; break;
                        case "ﾋﾞｬ": thisChar = "Bya"; loopSkipNum = 2; break;
                        case "ﾋﾞｭ": thisChar = "Byu"; loopSkipNum = 2; break;
                        case "ﾋﾞｮ": thisChar = "Byo"; loopSkipNum = 2; break;
                        case "ﾋﾟｬ": thisChar = "Pya"; loopSkipNum = 2; break;
                        case "ﾋﾟｭ": thisChar = "Pyu"; loopSkipNum = 2; break;
                        case "ﾋﾟｮ": thisChar = "Pyo"; loopSkipNum = 2; break;
                        case "ｽﾞｨ": thisChar = "Zi"; loopSkipNum = 2; break;
                        case "ﾃﾞｨ": thisChar = "Di"; loopSkipNum = 2; break;
                        case "ﾄﾞｩ": thisChar = "Du"; loopSkipNum = 2; break;
                        case "ｳﾞｧ": thisChar = "Va"; loopSkipNum = 2; break;
                        case "ｳﾞｨ": thisChar = "Vi"; loopSkipNum = 2; break;
                        case "ｳﾞｪ": thisChar = "Ve"; loopSkipNum = 2; break;
                        case "ｳﾞｫ": thisChar = "Vo"; loopSkipNum = 2; break;
                        // ﾝ before a voiced or semi-voiced ha-row kana or a mya-row sequence
                        // becomes "m" plus the syllable, for example "ﾝﾊﾟ" becomes "mPa".
                        case "ﾝﾊﾞ": thisChar = "mBa"; loopSkipNum = 2; break;
                        case "ﾝﾋﾞ": thisChar = "mBi"; loopSkipNum = 2; break;
                        case "ﾝﾌﾞ": thisChar = "mBu"; loopSkipNum = 2; break;
                        case "ﾝﾍﾞ": thisChar = "mBe"; loopSkipNum = 2; break;
                        case "ﾝﾎﾞ": thisChar = "mBo"; loopSkipNum = 2; break;
                        case "ﾝﾊﾟ": thisChar = "mPa"; loopSkipNum = 2; break;
                        case "ﾝﾋﾟ": thisChar = "mPi"; loopSkipNum = 2; break;
                        case "ﾝﾌﾟ": thisChar = "mPu"; loopSkipNum = 2; break;
                        case "ﾝﾍﾟ": thisChar = "mPe"; loopSkipNum = 2; break;
                        case "ﾝﾎﾟ": thisChar = "mPo"; loopSkipNum = 2; break;
                        case "ﾝﾐｬ": thisChar = "mMya"; loopSkipNum = 2; break;
                        case "ﾝﾐｭ": thisChar = "mMyu"; loopSkipNum = 2; break;
                        case "ﾝﾐｮ": thisChar = "mMyo"; loopSkipNum = 2; break;
                        // ｯ before a voiced kana doubles the voiced consonant, for example "ｯｶﾞ"
                        // becomes "Gga". ｯﾁﾞ and ｯﾂﾞ give the same results as ｯｼﾞ and ｯｽﾞ.
                        case "ｯｶﾞ": thisChar = "Gga"; loopSkipNum = 2; break;
                        case "ｯｷﾞ": thisChar = "Ggi"; loopSkipNum = 2; break;
                        case "ｯｸﾞ": thisChar = "Ggu"; loopSkipNum = 2; break;
                        case "ｯｹﾞ": thisChar = "Gge"; loopSkipNum = 2; break;
                        case "ｯｺﾞ": thisChar = "Ggo"; loopSkipNum = 2; break;
                        case "ｯｻﾞ": thisChar = "Zza"; loopSkipNum = 2; break;
                        case "ｯｼﾞ": thisChar = "Jji"; loopSkipNum = 2; break;
                        case "ｯｽﾞ": thisChar = "Zzu"; loopSkipNum = 2; break;
                        case "ｯｾﾞ": thisChar = "Zze"; loopSkipNum = 2; break;
                        case "ｯｿﾞ": thisChar = "Zzo"; loopSkipNum = 2; break;
                        case "ｯﾀﾞ": thisChar = "Dda"; loopSkipNum = 2; break;
                        case "ｯﾁﾞ": thisChar = "Jji"; loopSkipNum = 2; break;
                        case "ｯﾂﾞ": thisChar = "Zzu"; loopSkipNum = 2; break;
                        case "ｯﾃﾞ": thisChar = "Dde"; loopSkipNum = 2; break;
                        case "ｯﾄﾞ": thisChar = "Ddo"; loopSkipNum = 2; break;
                        case "ｯﾊﾞ": thisChar = "Bba"; loopSkipNum = 2; break;
                        case "ｯﾋﾞ": thisChar = "Bbi"; loopSkipNum = 2; break;
                        case "ｯﾌﾞ": thisChar = "Bbu"; loopSkipNum = 2; break;
                        case "ｯﾍﾞ": thisChar = "Bbe"; loopSkipNum = 2; break;
                        case "ｯﾎﾞ": thisChar = "Bbo"; loopSkipNum = 2; break;
                        case "ｯﾊﾟ": thisChar = "Ppa"; loopSkipNum = 2; break;
                        case "ｯﾋﾟ": thisChar = "Ppi"; loopSkipNum = 2; break;
                        case "ｯﾌﾟ": thisChar = "Ppu"; loopSkipNum = 2; break;
                        case "ｯﾍﾟ": thisChar = "Ppe"; loopSkipNum = 2; break;
                        case "ｯﾎﾟ": thisChar = "Ppo"; loopSkipNum = 2; break;
                        case "ｯｳﾞ": thisChar = "Vvu"; loopSkipNum = 2; break;
                        // ｯ before a kana and small-kana pair doubles the first consonant and
                        // consumes all three characters, for example "ｯｷｬ" becomes "Kkya".
                        case "ｯｷｬ": thisChar = "Kkya"; loopSkipNum = 2; break;
                        case "ｯｷｭ": thisChar = "Kkyu"; loopSkipNum = 2; break;
                        case "ｯｷｮ": thisChar = "Kkyo"; loopSkipNum = 2; break;
                        case "ｯｼｬ": thisChar = "Ssha"; loopSkipNum = 2; break;
                        case "ｯｼｭ": thisChar = "Sshu"; loopSkipNum = 2; break;
                        case "ｯｼｪ": thisChar = "Sshe"; loopSkipNum = 2; break;
                        case "ｯｼｮ": thisChar = "Ssho"; loopSkipNum = 2; break;
                        case "ｯﾁｬ": thisChar = "Tcha"; loopSkipNum = 2; break;
                        case "ｯﾁｭ": thisChar = "Tchu"; loopSkipNum = 2; break;
                        case "ｯﾁｪ": thisChar = "Tche"; loopSkipNum = 2; break;
                        case "ｯﾁｮ": thisChar = "Tcho"; loopSkipNum = 2; break;
                        case "ｯﾋｬ": thisChar = "Hhya"; loopSkipNum = 2; break;
                        case "ｯﾋｭ": thisChar = "Hhyu"; loopSkipNum = 2; break;
                        case "ｯﾋｮ": thisChar = "Hhyo"; loopSkipNum = 2; break;
                        case "ｯﾘｬ": thisChar = "Rrya"; loopSkipNum = 2; break;
                        case "ｯﾘｭ": thisChar = "Rryu"; loopSkipNum = 2; break;
                        case "ｯﾘｮ": thisChar = "Rryo"; loopSkipNum = 2; break;
                        case "ｯｸｧ": thisChar = "Qqa"; loopSkipNum = 2; break;
                        case "ｯｸｨ": thisChar = "Qqi"; loopSkipNum = 2; break;
                        case "ｯｸｪ": thisChar = "Qqe"; loopSkipNum = 2; break;
                        case "ｯｸｫ": thisChar = "Qqo"; loopSkipNum = 2; break;
                        case "ｯｽｨ": thisChar = "Ssi"; loopSkipNum = 2; break;
                        case "ｯﾃｨ": thisChar = "Tti"; loopSkipNum = 2; break;
                        case "ｯﾄｩ": thisChar = "Ttu"; loopSkipNum = 2; break;
                        case "ｯﾂｧ": thisChar = "Ttsa"; loopSkipNum = 2; break;
                        case "ｯﾂｨ": thisChar = "Ttsi"; loopSkipNum = 2; break;
                        case "ｯﾂｪ": thisChar = "Ttse"; loopSkipNum = 2; break;
                        case "ｯﾂｫ": thisChar = "Ttso"; loopSkipNum = 2; break;
                        case "ｯﾌｧ": thisChar = "Ffa"; loopSkipNum = 2; break;
                        case "ｯﾌｨ": thisChar = "Ffi"; loopSkipNum = 2; break;
                        case "ｯﾌｪ": thisChar = "Ffe"; loopSkipNum = 2; break;
                        case "ｯﾌｫ": thisChar = "Ffo"; loopSkipNum = 2; break;
                    }
                }
                // Requires four characters from i onward. Four characters is the longest sequence
                // handled, so its result has the final say.
                if (i < inString.Length - 3)
                {
                    string inChar4 = inString.Substring(i, 4);
                    switch (inChar4)
                    {
                        // continue jumps to the for iterator, which still appends thisChar and
                        // applies the skip. Because this switch is the last statement in the body,
                        // it behaves the same as break. A skip of 3 consumes the whole group, for
                        // example "ｯｼﾞｬ" becomes "Jja" and "ﾝﾋﾟｮ" becomes "mPyo".
                        case "ﾝﾋﾞｬ": thisChar = "mBya"; loopSkipNum = 3; continue;
                        case "ﾝﾋﾞｭ": thisChar = "mByu"; loopSkipNum = 3; continue;
                        case "ﾝﾋﾞｮ": thisChar = "mByo"; loopSkipNum = 3; continue;
                        case "ﾝﾋﾟｬ": thisChar = "mPya"; loopSkipNum = 3; continue;
                        case "ﾝﾋﾟｭ": thisChar = "mPyu"; loopSkipNum = 3; continue;
                        case "ﾝﾋﾟｮ": thisChar = "mPyo"; loopSkipNum = 3; continue;
                        case "ｯｷﾞｬ": thisChar = "Ggya"; loopSkipNum = 3; continue;
                        case "ｯｷﾞｭ": thisChar = "Ggyu"; loopSkipNum = 3; continue;
                        case "ｯｷﾞｮ": thisChar = "Ggyo"; loopSkipNum = 3; continue;
                        case "ｯｼﾞｬ": thisChar = "Jja"; loopSkipNum = 3; continue;
                        case "ｯｼﾞｭ": thisChar = "Jju"; loopSkipNum = 3; continue;
                        case "ｯｼﾞｪ": thisChar = "Jje"; loopSkipNum = 3; continue;
                        case "ｯｼﾞｮ": thisChar = "Jjo"; loopSkipNum = 3; continue;
                        case "ｯﾃﾞｬ": thisChar = "Ddya"; loopSkipNum = 3; continue;
                        case "ｯﾃﾞｭ": thisChar = "Ddyu"; loopSkipNum = 3; continue;
                        case "ｯﾃﾞｮ": thisChar = "Ddyo"; loopSkipNum = 3; continue;
                        case "ｯﾋﾞｬ": thisChar = "Bbya"; loopSkipNum = 3; continue;
                        case "ｯﾋﾞｭ": thisChar = "Bbyu"; loopSkipNum = 3; continue;
                        case "ｯﾋﾞｮ": thisChar = "Bbyo"; loopSkipNum = 3; continue;
                        case "ｯﾋﾟｬ": thisChar = "Ppya"; loopSkipNum = 3; continue;
                        case "ｯﾋﾟｭ": thisChar = "Ppyu"; loopSkipNum = 3; continue;
                        case "ｯﾋﾟｮ": thisChar = "Ppyo"; loopSkipNum = 3; continue;
                        case "ｯｽﾞｨ": thisChar = "Zzi"; loopSkipNum = 3; continue;
                        case "ｯﾃﾞｨ": thisChar = "Ddi"; loopSkipNum = 3; continue;
                        case "ｯﾄﾞｩ": thisChar = "Ddu"; loopSkipNum = 3; continue;
                        case "ｯｳﾞｧ": thisChar = "Vva"; loopSkipNum = 3; continue;
                        case "ｯｳﾞｨ": thisChar = "Vvi"; loopSkipNum = 3; continue;
                        case "ｯｳﾞｪ": thisChar = "Vve"; loopSkipNum = 3; continue;
                        case "ｯｳﾞｫ": thisChar = "Vvo"; loopSkipNum = 3; continue;
                    }
                }
            }
            // Returns null only when the input was empty. Otherwise it returns the concatenated
            // results, which are empty if every character was dropped.
            return outString;
        }
    }
}
