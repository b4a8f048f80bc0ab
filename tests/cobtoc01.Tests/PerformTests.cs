using Xunit;

namespace cobtoc01.Tests
{
   public class PerformTests
   {
      [Fact]
      public void PerformedParagraphsBecomeMethodsAndLoops()
      {
         // Lines that start with "_" name paragraphs. Paragraph bodies are left out of main and
         // become static methods.
         Translation t = Translation.Of(
            "_p_main",
            "perform p_a until ws_eof = 1",
            "perform p_b thru p_c",
            "perform p_c 3 times",
            "perform p_c varying ws_i from 1 by 1 until ws_i > 5 after ws_b from 1 by 1 until ws_b > 2",
            "perform p_c with test after until ws_a > 3",
            "perform until ws_a > 3 add 1 to ws_a end_perform",
            "perform with test after varying ws_i from 1 by 1 until ws_i > 3 display ws_i end_perform",
            "perform with no limit add 1 to ws_a if ws_a > 9 exit perform end_if if ws_a = 5 exit to test of perform end_if end_perform",
            "stop run",
            "_p_a",
            "if ws_a > 1 move 1 to ws_eof end_if",
            "_p_b",
            "add 1 to ws_b",
            "_p_c",
            "add 1 to ws_c");
         // A THRU range becomes one call, and the range's method holds both bodies. With TEST
         // AFTER VARYING, Do_sw0 skips the step on the first pass, so the body first runs with the
         // FROM value. EXIT PERFORM becomes break, and EXIT TO TEST becomes continue.
         Assert.Contains(
            "while (!(ws_eof == 1))\n{\n_p_a();\n}\n" +
            "_p_b();\n" +
            "for (int p0_idx=0;p0_idx <3;p0_idx++)\n{\n_p_c();\n}\n" +
            "for (ws_i=1;!(ws_i > 5);ws_i+=1)\n{  Set(\"ws_i\",ws_i);\nfor (ws_b=1;!(ws_b > 2);ws_b+=1)\n{  Set(\"ws_b\",ws_b);\n_p_c();\n}\n}\n" +
            "do{\n_p_c();\n}while (!(ws_a > 3));\n" +
            "while (!(ws_a > 3))\n{\nws_a += 1;  Set(\"ws_a\",ws_a);\n}\n" +
            "ws_i=1; Set(\"ws_i\",ws_i); int Do_sw0=0;\ndo{\nif (Do_sw0==0){ Do_sw0=1; }else{ ws_i+=1; Set(\"ws_i\",ws_i); }\n" +
            "System.out.println(ws_i);\n}while (!(ws_i > 3));\n" +
            "while (true)\n{\nws_a += 1;  Set(\"ws_a\",ws_a);\nif (ws_a > 9)\n{\nbreak;\n}\nif (ws_a == 5)\n{\ncontinue;\n}\n}\n" +
            "System.exit(1); //STOP RUN\n", t.Code);
         // The marker comes from Template. Every paragraph method must come after it, and endMain
         // > 0 also shows that the marker was found.
         int endMain = t.Code.IndexOf("} //end main");
         Assert.True(endMain > 0 && endMain < t.Code.IndexOf(
            "static void _p_a()\n{\n//_p_a:\nif (ws_a > 1)\n{\nws_eof=1;  Set(\"ws_eof\",ws_eof);\n}\n}\n"), t.Java);
         // p_c appears inside _p_b's method for the THRU range and also gets a method of its own.
         Assert.True(endMain < t.Code.IndexOf(
            "static void _p_b()\n{\n//_p_b:\nws_b += 1;  Set(\"ws_b\",ws_b);\n//_p_c:\nws_c += 1;  Set(\"ws_c\",ws_c);\n}\n"), t.Java);
         Assert.True(endMain < t.Code.IndexOf(
            "static void _p_c()\n{\n//_p_c:\nws_c += 1;  Set(\"ws_c\",ws_c);\n}\n"), t.Java);
      }

      [Fact]
      public void UnknownParagraphIsWarnedAndPassedOver()
      {
         // q is called even though its paragraph comes later. The unknown name is only reported
         // and no call is written for it.
         Translation t = Translation.Of("_p", "perform nowhere", "perform q", "_q", "display \"q\"");
         Assert.Contains("perf_sub_name 節、段落名ない？ 0 _nowhere", t.Output);
         Assert.NotNull(t.Java);
         int endMain = t.Code.IndexOf("} //end main");
         int call = t.Code.IndexOf("\n_q();\n");
         Assert.True(call > 0 && call < endMain, t.Java);
         Assert.True(endMain < t.Code.IndexOf("static void _q()\n"), t.Java);
         Assert.DoesNotContain("_nowhere", t.Java);
      }

      [Fact]
      public void CrossingRangesStopTheRun()
      {
         // The two ranges overlap only in part, so the run stops.
         Translation.AssertStops("perform_addr ERR!",
            "_p_main", "perform p_a thru p_b", "perform p_b thru p_c",
            "_p_a", "add 1 to ws_a", "_p_b", "add 1 to ws_b", "_p_c", "add 1 to ws_c");
      }
   }
}
