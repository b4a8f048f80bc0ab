/*
 * Checks MOVE and INITIALIZE as assignments with Set calls, the cast of numeric literals to the
 * receiver's type, and the change from 1-based subscripts to 0-based Java indexes.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class MoveTests
   {
      [Fact]
      public void MoveAndInitializeBecomeAssignments()
      {
         Translation t = Translation.Of(
            "move ws_a to ws_b ws_c",
            "move spaces to ws_name",
            "move zeros to ws_a ws_b",
            "move mtx ( ws_i , 2 ) to ws_c",
            "move ws_s { 2 : 3 } to ws_name",
            "initialize ws_a ws_s");
         // Each receiver gets its own line. ZEROS gives 0 to numeric items, SPACES gives
         // fd._Space, and INITIALIZE sets 0 or a single space by the item's type.
         Assert.Contains(
            "ws_b=ws_a;  Set(\"ws_b\",ws_b);\n" +
            "ws_c=ws_a;  Set(\"ws_c\",ws_c);\n" +
            "ws_name=fd._Space;  Set(\"ws_name\",ws_name);\n" +
            "ws_a=0;  Set(\"ws_a\",ws_a);\n" +
            "ws_b=0;  Set(\"ws_b\",ws_b);\n" +
            "ws_c=mtx[ws_i-1][1];  Set(\"ws_c\",ws_c);\n" +
            "ws_name=ws_s.substring(2-1,2-1+3);  Set(\"ws_name\",ws_name);\n" +
            "ws_a=0;  Set(\"ws_a\",ws_a); //INITIALIZE\n" +
            "ws_s=\" \";  Set(\"ws_s\",ws_s); //INITIALIZE\n", t.Code);
      }

      [Fact]
      public void ANumericLiteralIsCastToTheReceiversType()
      {
         Translation t = Translation.Of(
            "move 7 to ws_a",
            "move 1.5 to ws_a",
            "move 5l to ws_a",
            "move 2d to ws_a",
            "move 1.5 to ws_l",
            "move 1.5 to ws_d",
            "move -3 to ws_l");
         // A plain integer literal, or any literal moved into a double, needs no cast. A decimal
         // literal, or one with an l or d suffix, is cast when moved into an int or a long.
         Assert.Contains(
            "ws_a=7;  Set(\"ws_a\",ws_a);\n" +
            "ws_a=(int)1.5;  Set(\"ws_a\",ws_a);\n" +
            "ws_a=(int)5l;  Set(\"ws_a\",ws_a);\n" +
            "ws_a=(int)2d;  Set(\"ws_a\",ws_a);\n" +
            "ws_l=(long)1.5;  Set(\"ws_l\",ws_l);\n" +
            "ws_d=1.5;  Set(\"ws_d\",ws_d);\n" +
            "ws_l=-3;  Set(\"ws_l\",ws_l);\n", t.Code);
      }

      [Fact]
      public void SubscriptsCountFromOneAndFillEveryDimension()
      {
         Translation t = Translation.Of(
            "move tbl_key ( 3 ) to ws_a",
            "move tbl_key ( ws_i + 1 ) to ws_a",
            "move tbl_key ( ws_i - 2 ) to ws_a",
            "move mtx ( ws_i ws_b ) to ws_a");
         // A constant subscript is lowered by one, and an offset is folded with the -1: 3 gives 2,
         // ws_i + 1 gives ws_i+0, and ws_i - 2 gives ws_i-3. Subscripts may be separated by a
         // comma or by a space alone.
         Assert.Contains(
            "ws_a=tbl_key[2];  Set(\"ws_a\",ws_a);\n" +
            "ws_a=tbl_key[ws_i+0];  Set(\"ws_a\",ws_a);\n" +
            "ws_a=tbl_key[ws_i-3];  Set(\"ws_a\",ws_a);\n" +
            "ws_a=mtx[ws_i-1][ws_b-1];  Set(\"ws_a\",ws_a);\n", t.Code);

         Translation.AssertStops("array_set2 ERR!", "move mtx ( ws_i ) to ws_a");
      }
   }
}
