/*
 * Checks where generated code lands in the template and that data-section lines that are blank or
 * one character long are passed over. It also checks that a paragraph name given twice stops
 * translation.
 */
using System;
using System.IO;
using Xunit;

namespace cobtoc01.Tests
{
   public class FrameTests
   {
      [Fact]
      public void TheTemplateReceivesTablesProcedureAndMethods()
      {
         Translation t = Translation.Of(
            "_main_sec section",
            "_begin",
            "# open the master",
            "open input mstfile",
            "~<if ws_a > 1",
            "display \"multi\"",
            "end_if>~",
            "perform p_a",
            "_p_a",
            "move 1 to ws_b");
         Assert.Contains("cobtojava (Ver 1.0)", t.Output);
         int table = t.Code.IndexOf("static String _TABL01 = \"table_name\"; //mstfile");
         int main = t.Code.IndexOf("public static void main(");
         int constructor = t.Code.IndexOf("dd_(); //Constructor");
         int procedure = t.Code.IndexOf("//_main_sec:\n//_begin:\n//# open the master\n");
         int endMain = t.Code.IndexOf("} //end main");
         int method = t.Code.IndexOf("static void _p_a()\n{\n//_p_a:\nws_b=1;  Set(\"ws_b\",ws_b);\n}\n");
         // The Java must come in this order: table constant, main, constructor marker, procedure,
         // end-of-main marker, then one static method per paragraph. The whole file is the failure
         // message.
         Assert.True(0 <= table && table < main && main < constructor && constructor < procedure && procedure < endMain && endMain < method, t.Java);
         // Section, paragraph and # lines become // comments, the lines between ~< and >~ form one
         // statement, and PERFORM calls the paragraph's method.
         Assert.Contains("if (ws_a > 1)\n{\nSystem.out.println(\"multi\");\n}\n_p_a();\n//_p_a:\n", t.Code);
      }

      [Fact]
      public void BlankAndOneCharacterLinesAmongTheDataItemsArePassedOver()
      {
         String folder = Translation.NewFolder();
         // This file is written without Shift_JIS, which does no harm because its content is plain
         // ASCII.
         File.WriteAllText(Path.Combine(folder, "in.txt"),
            "^+prog\n\n^_ws_a 77|9(4)|0|0|+|0|0|4|0|20\n^\nprocedure division\nmove 1 to ws_a\n^java~=\n" + Translation.Template);
         Translation t = Translation.Start(folder, "in.txt");
         Assert.Contains("dd_(); //Constructor\nws_a=1;  Set(\"ws_a\",ws_a);\n", t.Code);
      }

      [Fact]
      public void AParagraphNamedTwiceStopsTheRun()
      {
         Translation.AssertStops("open_read_parse 節、段落名すでにあります？ _p_a", "_p_a", "display \"a\"", "_p_a", "display \"b\"");
      }
   }
}
