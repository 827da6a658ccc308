/*
 * Builds quiz questions: arithmetic classes draw random operands from static ranges set by init,
 * and SpellProblem draws words from a pool filled by LoadStory. Each problem keeps its expected
 * solution, and check stores the typed answer in ans before isOk compares it. speek gives spoken
 * text and show gives on-screen text. All classes share one Random.
 */
using System;
using System.Collections.Generic;

namespace WindowsApplication2
{
    public class Problem
    {
        public string solution = null;
        public string ans = null;
        /// <summary>
        /// SpellProblem sets this to 1 when its word pool is empty.
        /// </summary>
        public int err = 0;
        public static Random rand = new Random();
        
        public override string ToString()
        {
            return ans;
        }

        public virtual bool isOk()
        {
            return false;
        }

        public virtual bool check(string a)
        {
            ans = a;
            return isOk();
        }

        public virtual string speek()
        {
            return "";
        }

        public virtual string show()
        {
            return "";
        }
    }

    public class MathProblem : Problem
    {
        public int n1, n2, res;
        public string oper = null;

        public override string ToString()
        {
            // Each operand is padded to three characters, so numbers of up to three digits line up
            // in columns.
            return string.Format("{0,3} {1} {2,3} = {3,3}", n1, oper, n2, ans);
        }

        public override bool isOk()
        {
            int ianswer;
            // Empty or non-numeric answers count as wrong.
            if (int.TryParse(ans, out ianswer))
                return ianswer == res;
            else
                return false;
        }

        public override string speek()
        {
            return string.Format("{0} {1} {2}", n1, oper, n2);
        }

        public override string show()
        {
            return string.Format("{0,3} {1} {2,3} = ", n1, oper, n2);
        }
    }

    public class AdditionProblem : MathProblem
    {
        private static int min = 1, max = 30;

        public static void init(string mn, string mx)
        {
            // TryParse writes 0 when the text is not a number, so a blank field becomes 0 before
            // the clamp.
            int.TryParse(mn, out min);
            int.TryParse(mx, out max);
            // A maximum above the minimum keeps both Next calls below on a valid range.
            max = Math.Max(min + 1, max);
        }

        public AdditionProblem()
        {
            oper = "+";
            // Next excludes its upper bound; with min 1 and max 30, n1 falls in 1..28 and res in
            // n1..29, so n2 = res - n1 is never negative.
            n1 = Problem.rand.Next(min, max - 1);
            res = Problem.rand.Next(n1, max);
            n2 = res - n1;
            solution = res.ToString();
        }
    }

    public class SubstractionProblem : MathProblem
    {
        private static int min = 1, max = 30;

        public static void init(string mn, string mx)
        {
            int.TryParse(mn, out min);
            int.TryParse(mx, out max);
            // A minimum of at least 2 keeps n1 - 1 no lower than 1, and a maximum no lower than
            // the minimum, so the Next calls below always get a valid range.
            min = Math.Max(2, min);
            max = Math.Max(min, max);
        }

        public SubstractionProblem()
        {
            oper = "-";
            n1 = Problem.rand.Next(min, max);
            // n2 always stays below n1, so res is at least 1; with n1 = 2 the call is Next(1, 1),
            // which gives 1 and res 1.
            n2 = Problem.rand.Next(n1 > min ? min : 1, n1 - 1);
            res = n1 - n2;
            solution = res.ToString();
        }

        public override string speek()
        {
            // The spoken word replaces the operator symbol, so placeholder 1 is left out.
            return string.Format("{0} minus {2}", n1, oper, n2);
        }
    }

    public class MultiplicationProblem : MathProblem
    {
        private static int min = 1, max = 10;
        public static void init(string mn, string mx)
        {
            int.TryParse(mn, out min);
            int.TryParse(mx, out max);
            max = Math.Max(min, max);
        }

        public MultiplicationProblem()
        {
            oper = "*";
            // Factors fall in min..max-1, or equal min when max equals min.
            n1 = Problem.rand.Next(min, max);
            n2 = Problem.rand.Next(min, max);
            res = n1 * n2;
            solution = res.ToString();
        }

        public override string speek()
        {
            return string.Format("{0} times {2}", n1, oper, n2);
        }
    }

    public class DivisionProblem : MathProblem
    {
        private static int min = 1, max = 10;

        public static void init(string mn, string mx)
        {
            int.TryParse(mn, out min);
            int.TryParse(mx, out max);
            // A minimum of at least 1 keeps the divisor from being zero.
            min = Math.Max(1, min);
            max = Math.Max(min, max);
        }

        public DivisionProblem()
        {
            oper = "/";
            res = Problem.rand.Next(min, max);
            n2 = Problem.rand.Next(min, max);
            // The dividend is built from the answer, so division is always exact: n2 = 4 and res =
            // 7 give 28 / 4.
            n1 = n2 * res;
            solution = res.ToString();
        }

        public override string speek()
        {
            return string.Format("{0} divide by {2}", n1, oper, n2);
        }
    }

    public class SpellProblem : Problem
    {
        static List<string> TestSet = new List<string>();
        static bool fSentence = false;
        static System.Text.RegularExpressions.Regex reSents = new System.Text.RegularExpressions.Regex("(?sx-m)[^\\r\\n].*?(?:(?:\\.|\\?|!)\\s*)");  // every setence - used for story with sentences
        static Dictionary<string, string> TestDict = new Dictionary<string, string>();
        static char[] wordDelim = "~!@#$%^&*()_+{}|:\"<>? `1234567890-=[];/.,\n\r".ToCharArray();


        /// <summary>
        /// Clears the previous pool, then collects each qualifying word once, along with one
        /// sentence from the story that contains it.
        /// </summary>
        public static void LoadStory(string file, string exclusions, bool fExplain)
        {
            TestSet.Clear();
            TestDict.Clear();
            fSentence = fExplain;
            System.IO.StreamReader reader = System.IO.File.OpenText(file);
            // The appended period lets the sentence pattern also match final text that has no
            // closing punctuation.
            string story = reader.ReadToEnd() + ". ";
            reader.Close();
            foreach (System.Text.RegularExpressions.Match m in reSents.Matches(story))
            {
                string[] words = m.Value.Split(wordDelim, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < words.Length; i++)
                {
                    string word = words[i].Trim();  // trim just in case of TAB, Carriage return, etc
                    // Skips words shorter than four characters, words found anywhere in the
                    // exclusions string (even inside a longer entry), and words whose second
                    // letter is uppercase.
                    if (!(word.Length < 4 || exclusions.IndexOf(word) >= 0 || char.IsUpper(word, 1))
                    ) 
                    {
                        if (!TestDict.ContainsKey(word))
                        {
                            TestSet.Add(word);
                            TestDict[word] = m.Value;
                        }
                        else
                        {
                            // Stored sentences of more than three words are replaced by a shorter
                            // one: a stored 10-word sentence gives way to a 6-word one, but a
                            // 3-word one is kept.
                            string[] sentWords = TestDict[word].Split(wordDelim, StringSplitOptions.RemoveEmptyEntries);
                            if (sentWords.Length > 3 && sentWords.Length > words.Length)
                                TestDict[word] = m.Value;
                        }
                    }
                }
            }
        }

        public SpellProblem()
        {
            if (TestSet.Count == 0)
                err = 1;
            else
            {
                int i = Problem.rand.Next(0, TestSet.Count);
                solution = TestSet[i];
                // The drawn word leaves the pool, so it is not asked again unless check puts it
                // back.
                TestSet.RemoveAt(i);
            }
        }

        public override bool isOk()
        {
            // The comparison ignores case.
            return string.Compare(solution, ans, true) == 0;
        }

        public override bool check(string a)
        {
            ans = a;
            if (!isOk())
                TestSet.Add(solution);
            return isOk();
        }

        public override string speek()
        {
            // When LoadStory was called with fExplain set, the word is followed by the sentence
            // stored for it in TestDict.
            return ". " + solution + (fSentence ? ". like.  " + TestDict[solution] : "");
        }

        public override string show()
        {
            return "Type the word here:";
        }
    }
}
