/*
 * Checks GO TO as a goto to the paragraph label, and GO TO ... DEPENDING ON as a switch whose
 * cases 1, 2, ... jump in list order.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class GoTests
   {
      [Fact]
      public void GoToJumpsToTheParagraphLabel()
      {
         Translation t = Translation.Of("_p_a", "go to p_b", "go to p_a p_b depending on ws_i", "_p_b", "stop run");
         Assert.Contains(
            "goto _p_b;\n" +
            "switch(ws_i) //go depending\n{\ncase 1:\ngoto _p_a;\nbreak;\ncase 2:\ngoto _p_b;\nbreak;\ndefault:\nbreak;\n}\n" +
            "//_p_b:\n", t.Code);
      }
   }
}
