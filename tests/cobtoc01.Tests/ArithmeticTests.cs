/*
 * Checks that arithmetic verbs become Java assignments, each followed by a Set call naming the
 * receiver. It also checks that a non-numeric receiver or an unterminated SIZE ERROR stops
 * translation.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class ArithmeticTests
   {
      [Fact]
      public void ArithmeticVerbsBecomeJavaExpressions()
      {
         Translation t = Translation.Of(
            "add ws_a ws_b giving ws_c rounded",
            "subtract 1 from ws_a",
            "multiply ws_a by ws_b giving ws_c",
            "divide ws_a by 3 giving ws_b remainder ws_c",
            "compute ws_d = ws_a ** 2 / 3",
            "compute ws_d = ( ws_a + 1 ) ** 2",
            "add 1 to ws_a on size error display \"ovf\" not on size error display \"ok\" end_add");
         // ROUNDED adds cb._RD=1 and ON SIZE ERROR adds cb._SC=1 in the gap before Set, and the
         // two SIZE ERROR branches test cb._SZ_ERR for 1 and for 0. MULTIPLY ... GIVING puts the
         // BY operand first, and REMAINDER becomes a separate % assignment.
         Assert.Contains(
            "ws_c = ws_a + ws_b; cb._RD=1; Set(\"ws_c\",ws_c);\n" +
            "ws_a -= 1;  Set(\"ws_a\",ws_a);\n" +
            "ws_c = ws_b * ws_a;  Set(\"ws_c\",ws_c);\n" +
            "ws_b = ws_a / 3;  Set(\"ws_b\",ws_b);\n" +
            "ws_c = ws_a % 3;  Set(\"ws_c\",ws_c); //REMAINDER\n" +
            "ws_d =  Math.pow(ws_a,2) / 3;  Set(\"ws_d\",ws_d);\n" +
            "ws_d =  Math.pow((ws_a+1),2);  Set(\"ws_d\",ws_d);\n" +
            "ws_a += 1;  cb._SC=1;  Set(\"ws_a\",ws_a);\n" +
            "if (cb._SZ_ERR == 1)\n{\ncb._SC=0;\nSystem.out.println(\"ovf\");\n}\n" +
            "else if (cb._SZ_ERR == 0)\n{\ncb._SC=0;\nSystem.out.println(\"ok\");\n}\n", t.Code);
      }

      [Fact]
      public void AnAlphanumericReceiverStopsTheRun()
      {
         Translation.AssertStops("proc_add ERR! PIC? ws_s", "add 1 to ws_s");
      }

      [Fact]
      public void ANarrowerReceiverCastsTheOperands()
      {
         Translation t = Translation.Of(
            "add ws_d to ws_a",
            "add ws_l to ws_a",
            "add ws_bd to ws_l",
            "add ws_bd to ws_d",
            "add ws_a to ws_d");
         // The receiver's Java type decides the cast: ws_a is int, ws_l long and ws_d double. A
         // wider source is cast down, while an int added to a double needs no cast.
         Assert.Contains(
            "ws_a += (int)(ws_d);  Set(\"ws_a\",ws_a);\n" +
            "ws_a += (int)(ws_l);  Set(\"ws_a\",ws_a);\n" +
            "ws_l += (long)(ws_bd);  Set(\"ws_l\",ws_l);\n" +
            "ws_d += (double)(ws_bd);  Set(\"ws_d\",ws_d);\n" +
            "ws_d += ws_a;  Set(\"ws_d\",ws_d);\n", t.Code);
      }

      [Fact]
      public void ASizeErrorWithoutItsScopeTerminatorStopsTheRun()
      {
         Translation.AssertStops("size_error ERR!? END-XXX", "add 1 to ws_a on size error display \"ovf\"");
      }
   }
}
