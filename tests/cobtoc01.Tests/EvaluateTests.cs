/*
 * Checks that EVALUATE becomes an if / else if / else chain, and that a WHEN with more objects
 * than subjects stops translation.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class EvaluateTests
   {
      [Fact]
      public void EvaluateBecomesAnIfElseChain()
      {
         Translation t = Translation.Of(
            "evaluate ws_a when 1 when 2 display \"1or2\" when other display \"x\" end_evaluate",
            "evaluate true when ws_a > 10 display \"big\" when ws_a > 5 display \"mid\" when other display \"small\" end_evaluate",
            "evaluate ws_a also ws_b when 1 also 2 display \"12\" when 3 thru 5 also any display \"3-5\" end_evaluate");
         // WHEN clauses with no statement between them join with ||, and WHEN OTHER becomes the
         // plain else. EVALUATE TRUE wraps each condition in parentheses, ALSO joins with &&, THRU
         // becomes a >= and <= pair, and ANY drops its subject.
         Assert.Contains(
            "if (ws_a == 1 || ws_a == 2)\n{\nSystem.out.println(\"1or2\");\n}\nelse\n{\nSystem.out.println(\"x\");\n}\n" +
            "if (( ws_a > 10 ))\n{\nSystem.out.println(\"big\");\n}\n" +
            "else if (( ws_a > 5 ))\n{\nSystem.out.println(\"mid\");\n}\n" +
            "else\n{\nSystem.out.println(\"small\");\n}\n" +
            "if (ws_a == 1 && ws_b == 2)\n{\nSystem.out.println(\"12\");\n}\n" +
            "else if (( ws_a >= 3 && ws_a <= 5 ))\n{\nSystem.out.println(\"3-5\");\n}\n", t.Code);
      }

      [Fact]
      public void MoreObjectsThanSubjectsStopTheRun()
      {
         Translation.AssertStops("proc_evaluateCHK ERR! evaluate ws_a when 1 also 2", "evaluate ws_a when 1 also 2 display \"x\" end_evaluate");
      }
   }
}
