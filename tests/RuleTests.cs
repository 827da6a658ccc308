/*
 * Tests the problem classes directly, apart from one test that starts the form. Math problems are
 * set up through their static init with minimum and maximum strings, and many instances are then
 * drawn to check ranges, shown and spoken text, and answer checking. Spelling problems come from
 * SpellProblem.LoadStory, and AskAll drains the word pool so the words it hands out can be
 * compared. Because init and LoadStory set static state, each test sets it up before creating
 * problems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication2;
using Xunit;

namespace Homework.Tests
{
    public class RuleTests : Ui
    {
        /// <summary>
        /// Every math problem must accept its own solution and reject res + 1 and a non-number,
        /// returning false instead of throwing.
        /// </summary>
        static void AssertAnswer(MathProblem p)
        {
            Assert.True(p.check(p.solution));
            Assert.False(p.check((p.res + 1).ToString()));
            Assert.False(p.check("seven"));
        }

        [Fact]
        public void MathProblemsStayInRangeAndCheckTheirAnswer()
        {
            // The expected ranges leave the maximum out: with "4" and "12", n1 runs from 4 to 10
            // and res stays at most 11.
            AdditionProblem.init("4", "12");
            SubstractionProblem.init("0", "9");
            MultiplicationProblem.init("2", "6");
            DivisionProblem.init("3", "7");
            for (int i = 0; i < 300; i++)
            {
                MathProblem add = new AdditionProblem();
                Assert.InRange(add.n1, 4, 10);
                Assert.InRange(add.res, add.n1, 11);
                Assert.Equal(add.res, add.n1 + add.n2);
                AssertAnswer(add);

                MathProblem sub = new SubstractionProblem();
                // With "0" and "9", n1 must lie in 2 to 8 and n2 in 1 to n1 - 1, so the result is
                // never zero or negative.
                Assert.InRange(sub.n1, 2, 8);
                Assert.InRange(sub.n2, 1, sub.n1 - 1);
                Assert.Equal(sub.res, sub.n1 - sub.n2);
                Assert.Equal(sub.n1 + " minus " + sub.n2, sub.speek());
                AssertAnswer(sub);

                MathProblem mult = new MultiplicationProblem();
                Assert.InRange(mult.n1, 2, 5);
                Assert.InRange(mult.n2, 2, 5);
                Assert.Equal(mult.res, mult.n1 * mult.n2);
                AssertAnswer(mult);

                MathProblem div = new DivisionProblem();
                // With "3" and "7", res and n2 lie in 3 to 6 and n1 = n2 * res, so every division
                // comes out exact.
                Assert.InRange(div.res, 3, 6);
                Assert.InRange(div.n2, 3, 6);
                Assert.Equal(div.n1, div.n2 * div.res);
                Assert.Equal(string.Format("{0,3} / {1,3} = ", div.n1, div.n2), div.show());
                AssertAnswer(div);
            }

            // A blank maximum and a zero division minimum still give valid problems.
            AdditionProblem.init("1", "");
            SubstractionProblem.init("1", "");
            MultiplicationProblem.init("1", "");
            Assert.Equal("1 + 0", new AdditionProblem().speek());
            Assert.Equal("2 minus 1", new SubstractionProblem().speek());
            Assert.Equal("1 times 1", new MultiplicationProblem().speek());
            // Even with minimum "0", n2 must stay in 1 to 9 and never be zero.
            DivisionProblem.init("0", "10");
            for (int i = 0; i < 300; i++)
                Assert.InRange(new DivisionProblem().n2, 1, 9);
        }

        static List<SpellProblem> AskAll()
        {
            List<SpellProblem> asked = new List<SpellProblem>();
            // Keeps drawing until a problem reports a nonzero err, which these tests take as the
            // pool being used up; that last problem is not kept.
            for (SpellProblem p = new SpellProblem(); p.err == 0; p = new SpellProblem())
                asked.Add(p);
            return asked;
        }

        [Fact]
        public void LoadStoryKeepsLongWordsNotExcludedAndTheShorterSentence()
        {
            string story = TempStory("The cat and NASA rockets saw the big garden under blue skies.\n" +
                "Birds sing rockets.\nBirds watch the quiet garden!\nBirds fly.\nRockets roar? garden birds sleep");
            // Lower-case "rockets" is excluded while "Rockets" is still asked, so exclusions match
            // case; the trailing true turns on the example sentence.
            SpellProblem.LoadStory(story, ";rockets;sleeping", true);
            List<SpellProblem> asked = AskAll();
            // Short words such as "cat", "the" and "fly" and the all-capital "NASA" are expected
            // to be dropped, and "sleep" is not asked either.
            Assert.Equal(new[] { "Birds", "Rockets", "birds", "blue", "garden", "quiet", "roar", "sing", "skies", "under", "watch" },
                asked.Select(p => p.solution).OrderBy(w => w, StringComparer.Ordinal));
            // Spoken text is ". word. like.  " plus one sentence holding the word; a sentence
            // without a closing mark gets ". " added, while one ending in "." keeps its newline.
            Assert.Equal(". garden. like.  garden birds sleep. ", asked.Single(p => p.solution == "garden").speek());
            Assert.Equal(". Birds. like.  Birds sing rockets.\n", asked.Single(p => p.solution == "Birds").speek());
        }

        [Fact]
        public void MissedWordComesBackAndRightOneDoesNot()
        {
            SpellProblem.LoadStory(TempStory("Apples pears"), "", false);
            SpellProblem first = new SpellProblem();
            // "apple" is wrong for either word, so the first problem is missed.
            Assert.False(first.check("apple"));
            SpellProblem second = new SpellProblem();
            Assert.True(second.check(second.solution.ToLower()));
            List<SpellProblem> rest = AskAll();
            // The missed word comes back in the rest of the pool and the correctly answered one
            // does not, so together they make up the whole story.
            Assert.Equal(new[] { "Apples", "pears" }, rest.Append(second).Select(p => p.solution).OrderBy(w => w));
            // Without the sentence option the spoken text is just ". " and the word.
            Assert.Equal(". " + first.solution, first.speek());
        }

        [Fact]
        public void RatioWeightsFillThePoolWithFallbackOfTwenty()
        {
            TestForm form = Open();
            // "many" falls back to 20 entries and "5" gives 5, while "0", "-3" and unchecked
            // division add none, leaving two types in problemTypes.
            Get<TextBox>(form, "cfgAddRatio").Text = "many";
            Get<TextBox>(form, "cfgSubRatio").Text = "5";
            Get<TextBox>(form, "cfgMultRatio").Text = "0";
            Get<TextBox>(form, "cfgSpellRatio").Text = "-3";
            Get<CheckBox>(form, "cfgIfDiv").Checked = false;
            Get<Button>(form, "btnStart").PerformClick();
            Dictionary<Type, int> pool = Get<List<Type>>(form, "problemTypes").GroupBy(t => t).ToDictionary(g => g.Key, g => g.Count());
            Assert.Equal(2, pool.Count);
            Assert.Equal(20, pool[typeof(AdditionProblem)]);
            Assert.Equal(5, pool[typeof(SubstractionProblem)]);
        }
    }
}
