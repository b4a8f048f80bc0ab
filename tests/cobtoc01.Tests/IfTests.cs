/*
 * Checks IF translation: nesting with ELSE, class and sign conditions, abbreviated conditions,
 * condition names, figurative constants, and operands that are arithmetic, power or function
 * expressions.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class IfTests
   {
      [Fact]
      public void ConditionsBecomeJavaIfStatements()
      {
         Translation t = Translation.Of(
            "if ws_a > 10 if ws_b = 1 display \"a\" else display \"b\" end_if else display \"c\" end_if",
            "if ws_s numeric display \"n\" end_if",
            "if ws_a positive display \"p\" end_if",
            "if ws_a > 10 and < 20 display \"r\" end_if",
            "if &flag_ok display \"f\" end_if",
            "if ws_s = high-values display \"hv\" end_if");
         // An abbreviated condition repeats its subject. A & prefix turns the name into a call
         // given "" and compared with true, and a comparison with HIGH-VALUES goes through
         // fd.Compare.
         Assert.Contains(
            "if (ws_a > 10)\n{\nif (ws_b == 1)\n{\nSystem.out.println(\"a\");\n}\nelse\n{\nSystem.out.println(\"b\");\n}\n}\n" +
            "else\n{\nSystem.out.println(\"c\");\n}\n" +
            "if ((fd._Numeric(ws_s))) //!<< -- NUMERIC\n{\nSystem.out.println(\"n\");\n}\n" +
            "if (ws_a > 0) //!<< -- POSITIVE\n{\nSystem.out.println(\"p\");\n}\n" +
            "if (ws_a > 10 && ws_a < 20)\n{\nSystem.out.println(\"r\");\n}\n" +
            "if (flag_ok ( \"\" ) == true)\n{\nSystem.out.println(\"f\");\n}\n" +
            "if (fd.Compare(ws_s,fd._HighValue) == 0)\n{\nSystem.out.println(\"hv\");\n}\n", t.Code);
      }

      [Fact]
      public void AnArithmeticOperandIsComparedWhole()
      {
         Translation t = Translation.Of(
            "if ws_a + 1 > ws_b and < 10 display \"x\" end_if",
            "if ( ws_a = 1 or ws_b = 2 ) and ws_a * 2 > ws_b display \"y\" end_if",
            "if ws_a ** 2 > 9 display \"z\" end_if",
            "if ws_a > function_ length ( ws_s ) display \"f\" end_if");
         // Arithmetic operands are folded into one unspaced token and repeated whole in
         // abbreviated conditions, while the parentheses around the or group keep their spaces. **
         // becomes Math.pow, and function_ length ( ws_s ) becomes function_length(ws_s).
         Assert.Contains(
            "if (ws_a+1 > ws_b && ws_a+1 < 10)\n{\nSystem.out.println(\"x\");\n}\n" +
            "if (( ws_a == 1 || ws_b == 2 ) && ws_a*2 > ws_b)\n{\nSystem.out.println(\"y\");\n}\n" +
            "if (Math.pow(ws_a,2) > 9)\n{\nSystem.out.println(\"z\");\n}\n" +
            "if (ws_a > function_length(ws_s))\n{\nSystem.out.println(\"f\");\n}\n", t.Code);
      }
   }
}
