/*
 * Checks console input and output. ACCEPT picks a reader by the receiver's type, DISPLAY joins its
 * items with + into println, or into print WITH NO ADVANCING, and STOP RUN exits.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class ConsoleTests
   {
      [Fact]
      public void AcceptReadsByTypeAndDisplayPrints()
      {
         Translation t = Translation.Of(
            "accept ws_name from date", "accept ws_s", "accept ws_a", "accept ws_l", "accept ws_d", "accept ws_bd",
            "display \"a\" ws_a", "display \"b\" with no advancing",
            "display ws_s { 1 : 2 } ws_name { 3 : 2 }", "stop run");
         // ACCEPT ... FROM DATE emits nothing here. A reference modification { start : length }
         // becomes a substring beginning at start-1 and running for that length.
         Assert.Contains(
            "dd_(); //Constructor\n" +
            "ws_s=fd.Console_ReadLine(); Set(\"ws_s\",ws_s);\n" +
            "ws_a=fd.Console_ReadLine_i(); Set(\"ws_a\",ws_a);\n" +
            "ws_l=fd.Console_ReadLine_l(); Set(\"ws_l\",ws_l);\n" +
            "ws_d=fd.Console_ReadLine_d(); Set(\"ws_d\",ws_d);\n" +
            "ws_bd=fd.Console_ReadLine_bd(); Set(\"ws_bd\",ws_bd);\n" +
            "System.out.println(\"a\" + ws_a);\n" +
            "System.out.print(\"b\");\n" +
            "System.out.println(ws_s.substring(1-1,1-1+2) + ws_name.substring(3-1,3-1+2));\n" +
            "System.exit(1); //STOP RUN\n", t.Code);
      }
   }
}
