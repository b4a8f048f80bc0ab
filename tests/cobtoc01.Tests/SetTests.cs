/*
 * Checks SET: TO TRUE on an & condition name calls it with "true", UP BY adds, TO assigns, and TO
 * ON stops translation.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class SetTests
   {
      [Fact]
      public void SetChangesConditionNamesAndIndexes()
      {
         Translation t = Translation.Of("set &flag_ok to true", "set idx up by 1", "set idx to 1");
         Assert.Contains("flag_ok(\"true\"); //SET flag_ok TO TRUE\nidx += 1;\nidx = 1;\n", t.Code);
      }

      [Fact]
      public void SetToOnStopsTheRun()
      {
         Translation.AssertStops("proc_set スイッチＯＮ，ＯＦＦ、変換できません", "set ws_a to on");
      }
   }
}
