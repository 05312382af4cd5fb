/*
 * Checks, case by case, how ChooseTaskName picks a display name and how GetSafeFilename makes a
 * project name fit for a file name.
 */
using GalviRio;
using Xunit;

namespace GalviRio.Tests
{
    public class HelpersTests
    {
        /// <summary>
        /// An empty bar name falls back to the task name, and both empty fall back to the combined
        /// name; equal names get no parentheses.
        /// </summary>
        [Theory]
        [InlineData("", "", "Bar - Task", "Bar - Task")]
        [InlineData("", "Bar", "Bar", "Bar")]
        [InlineData("Same", "Same", "Same - Same", "Same")]
        [InlineData("Task", "", "Task", "Task")]
        [InlineData("Task", "Bar", "Bar - Task", "Bar (Task)")]
        public void ChooseTaskName_PrefersTheBarNameAndAddsADifferentTaskName(string task, string bar, string barAndTask, string expected)
        {
            Assert.Equal(expected, Helpers.ChooseTaskName(task, bar, barAndTask));
        }

        /// <summary>
        /// The slash and colon go, and the pair of spaces left around the slash becomes one.
        /// </summary>
        [Theory]
        [InlineData("Riverside / Phase 2: North block", "Riverside Phase 2 North block")]
        [InlineData("Plot_1-(a),b.c", "Plot_1-(a),b.c")]
        public void GetSafeFilename_ReplacesDisallowedCharactersAndShrinksSpaces(string name, string expected)
        {
            Assert.Equal(expected, Helpers.GetSafeFilename(name));
        }
    }
}
