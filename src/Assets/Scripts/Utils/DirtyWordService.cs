/*
 * Detects and masks listed words in free text. The word list is split once into a static list when
 * the class initializes. IsDirty and ReplaceDirtyWords cut the input at the same separator
 * characters and compare whole tokens with list entries, ignoring case. A listed word inside a
 * longer token does not match, and masking leaves the text length unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Assets.Scripts.Utils
{
    public static class DirtyWordService
    {
        /// <summary>
        /// Entries are separated by CRLF, and the string also ends with one, so splitting yields a
        /// trailing empty entry. An entry that holds a space or hyphen can never equal a token,
        /// because both characters are separators.
        /// </summary>
        private const string DirtyWordsString =
            "anus\r\narse\r\narsehole\r\nass\r\nass-hat\r\nass-pirate\r\nassbag\r\nassbandit\r\nassbanger\r\nassbite\r\nassclown\r\nasscock\r\nasscracker\r\nasses\r\nassface\r\nassfuck\r\nassfucker\r\nassgoblin\r\nasshat\r\nasshead\r\nasshole\r\nasshopper\r\nassjacker\r\nasslick\r\nasslicker\r\nassmonkey\r\nassmunch\r\nassmuncher\r\nassnigger\r\nasspirate\r\nassshit\r\nassshole\r\nasssucker\r\nasswad\r\nasswipe\r\nbampot\r\nbastard\r\nbeaner\r\nbitch\r\nbitchass\r\nbitches\r\nbitchtits\r\nbitchy\r\nblow job\r\nblowjob\r\nbollocks\r\nbollox\r\nboner\r\nbrotherfucker\r\nbullshit\r\nbumblefuck\r\nbutt plug\r\nbutt-pirate\r\nbuttfucka\r\nbuttfucker\r\ncamel toe\r\ncarpetmuncher\r\nchinc\r\nchink\r\nchoad\r\nchode\r\nclit\r\nclitface\r\nclitfuck\r\nclusterfuck\r\ncock\r\ncockass\r\ncockbite\r\ncockburger\r\ncockface\r\ncockfucker\r\ncockhead\r\ncockjockey\r\ncockknoker\r\ncockmaster\r\ncockmongler\r\ncockmongruel\r\ncockmonkey\r\ncockmuncher\r\ncocknose\r\ncocknugget\r\ncockshit\r\ncocksmith\r\ncocksmoker\r\ncocksucker\r\ncoochie\r\ncoochy\r\ncoon\r\ncooter\r\ncracker\r\ncum\r\ncumbubble\r\ncumdumpster\r\ncumguzzler\r\ncumjockey\r\ncumslut\r\ncumtart\r\ncunnie\r\ncunnilingus\r\ncunt\r\ncuntface\r\ncunthole\r\ncuntlicker\r\ncuntrag\r\ncuntslut\r\ndago\r\ndamn\r\ndeggo\r\ndick\r\ndickbag\r\ndickbeaters\r\ndickface\r\ndickfuck\r\ndickfucker\r\ndickhead\r\ndickhole\r\ndickjuice\r\ndickmilk\r\ndickmonger\r\ndicks\r\ndickslap\r\ndicksucker\r\ndickwad\r\ndickweasel\r\ndickweed\r\ndickwod\r\ndike\r\ndildo\r\ndipshit\r\ndoochbag\r\ndookie\r\ndouche\r\ndouche-fag\r\ndouchebag\r\ndouchewaffle\r\ndumass\r\ndumb ass\r\ndumbass\r\ndumbfuck\r\ndumbshit\r\ndumshit\r\ndyke\r\nfag\r\nfagbag\r\nfagfucker\r\nfaggit\r\nfaggot\r\nfaggotcock\r\nfagtard\r\nfatass\r\nfellatio\r\nfeltch\r\nflamer\r\nfuck\r\nfuckass\r\nfuckbag\r\nfuckboy\r\nfuckbrain\r\nfuckbutt\r\nfucked\r\nfucker\r\nfuckersucker\r\nfuckface\r\nfuckhead\r\nfuckhole\r\nfuckin\r\nfucking\r\nfucknut\r\nfucknutt\r\nfuckoff\r\nfucks\r\nfuckstick\r\nfucktard\r\nfuckup\r\nfuckwad\r\nfuckwit\r\nfuckwitt\r\nfudgepacker\r\ngay\r\ngayass\r\ngaybob\r\ngaydo\r\ngayfuck\r\ngayfuckist\r\ngaylord\r\ngaytard\r\ngaywad\r\ngoddamn\r\ngoddamnit\r\ngooch\r\ngook\r\ngringo\r\nguido\r\nhandjob\r\nhard on\r\nheeb\r\nhell\r\nho\r\nhoe\r\nhomo\r\nhomodumbshit\r\nhonkey\r\nhumping\r\njackass\r\njap\r\njerk off\r\njigaboo\r\njizz\r\njungle bunny\r\njunglebunny\r\nkike\r\nkooch\r\nkootch\r\nkunt\r\nkyke\r\nlesbian\r\nlesbo\r\nlezzie\r\nmcfagget\r\nmick\r\nminge\r\nmothafucka\r\nmotherfucker\r\nmotherfucking\r\nmuff\r\nmuffdiver\r\nmunging\r\nnegro\r\nnigga\r\nnigger\r\nniggers\r\nniglet\r\nnut sack\r\nnutsack\r\npaki\r\npanooch\r\npecker\r\npeckerhead\r\npenis\r\npenisfucker\r\npenispuffer\r\npiss\r\npissed\r\npissed off\r\npissflaps\r\npolesmoker\r\npollock\r\npoon\r\npoonani\r\npoonany\r\npoontang\r\nporch monkey\r\nporchmonkey\r\nprick\r\npunanny\r\npunta\r\npussies\r\npussy\r\npussylicking\r\nputo\r\nqueef\r\nqueer\r\nqueerbait\r\nqueerhole\r\nrenob\r\nrimjob\r\nruski\r\nsand nigger\r\nsandnigger\r\nschlong\r\nscrote\r\nshit\r\nshitass\r\nshitbag\r\nshitbagger\r\nshitbrains\r\nshitbreath\r\nshitcunt\r\nshitdick\r\nshitface\r\nshitfaced\r\nshithead\r\nshithole\r\nshithouse\r\nshitspitter\r\nshitstain\r\nshitter\r\nshittiest\r\nshitting\r\nshitty\r\nshiz\r\nshiznit\r\nskank\r\nskeet\r\nskullfuck\r\nslut\r\nslutbag\r\nsmeg\r\nsnatch\r\nspic\r\nspick\r\nsplooge\r\ntard\r\ntesticle\r\nthundercunt\r\ntit\r\ntitfuck\r\ntits\r\ntittyfuck\r\ntwat\r\ntwatlips\r\ntwats\r\ntwatwaffle\r\nunclefucker\r\nva-j-j\r\nvag\r\nvagina\r\nvjayjay\r\nwank\r\nwetback\r\nwhore\r\nwhorebag\r\nwhoreface\r\nwop\r\n";

        /// <summary>
        /// GetDirtyWords builds this list during type initialization; its source is a const, so
        /// field order does not matter.
        /// </summary>
        private static readonly List<string> DirtyWords = GetDirtyWords();
        /// <summary>
        /// Each separator is a single character, which is what lets ReplaceDirtyWords advance by
        /// token length plus one.
        /// </summary>
        private static readonly char[] WordSeparators = new[] { ' ', '_', '.', ',', '-', ':', '?', '!', ';', '"', '\'', '(', ')' };
        private const char SymbolToHideDirtyWord = '*';

        /// <summary>
        /// For example, "Oh HELL no" splits into "Oh", "HELL" and "no", and matches on "HELL";
        /// "hello" matches nothing. The text must not be null, since Split is called on it
        /// directly.
        /// </summary>
        public static bool IsDirty(this string text)
        {
            var words = text.Split(WordSeparators);

            // Pairs every token with every entry. Empty tokens, which come from adjacent
            // separators, are skipped so that they cannot match the trailing empty entry.
            var dirtyWords =
                words.SelectMany(word => DirtyWords, (word, dirtyWord) => new { word, dirtyWord })
                    .Where(a => !string.IsNullOrEmpty(a.word) && a.word.Equals(a.dirtyWord, StringComparison.OrdinalIgnoreCase))
                    .Select(a => a.word);

            return dirtyWords.Any();
        }

        /// <summary>
        /// Worked example: "oh, hell!" splits into "oh", "", "hell" and "". The positions are 0, 3,
        /// 4 and 9, so the third token is masked at index 4 and the result is "oh, ****!".
        /// </summary>
        public static string ReplaceDirtyWords(this string text)
        {
            var words = text.Split(WordSeparators);
            // Each token starts one separator after the end of the one before it.
            var position = 0;

            foreach (var word in words)
            {
                // Stops at the first equal entry. An empty token equals the trailing empty entry
                // and gets an empty mask, which leaves the text unchanged.
                foreach (var dirtyWord in DirtyWords)
                {
                    if (word.Equals(dirtyWord, StringComparison.OrdinalIgnoreCase))
                    {
                        // The token itself is masked where it stands; the mask keeps its length,
                        // so the later tokens keep their positions.
                        text = text.Substring(0, position) + GetHiddenString(word, SymbolToHideDirtyWord) + text.Substring(position + word.Length);
                        break;
                    }
                }
                // Steps past the token and the one separator after it; after the last token this
                // lands one past the end.
                position += word.Length + 1;
            }

            return text;
        }

        /// <summary>
        /// Turns each CRLF into a pipe and splits on pipes, so the final CRLF adds an empty entry.
        /// </summary>
        private static List<string> GetDirtyWords()
        {
            var result = new List<string>();

            var words = DirtyWordsString.Replace("\r\n", "|").Split('|');

            result.AddRange(words);

            return result;
        }

        /// <summary>
        /// Repeats hiddenChar once per input character, so "hell" gives "****" and an empty input
        /// gives an empty string.
        /// </summary>
        private static string GetHiddenString(string textToHide, char hiddenChar)
        {
            var hiddenStringBuilder = new StringBuilder(textToHide.Length);

            for (var i = 0; i < textToHide.Length; i++)
            {
                hiddenStringBuilder.Append(hiddenChar);
            }

            return hiddenStringBuilder.ToString();
        }
    }
}
