/*
 * Checks INSPECT TALLYING and REPLACING as one fd call per clause. Each statement gets its own
 * length variable and Chk array, numbered 00, 01 in order.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class InspectTests
   {
      [Fact]
      public void InspectCountsAndReplacesThroughTheFileObject()
      {
         Translation t = Translation.Of(
            "inspect ws_s tallying ws_a for all \"a\" characters before \"x\"",
            "inspect ws_s replacing all \"a\" by \"b\" \"c\" by \"d\" characters by \"z\" after \"q\"");
         // The counter or text passes through _Ix[0] or _Sx[0] and is copied back. ALL becomes "a"
         // and carries over to the next pair, CHARACTERS becomes "c" with pattern "*", and BEFORE
         // and AFTER fill the last two arguments.
         Assert.Contains(
            "int _ln00=ws_s.length();\n" +
            "int [] Chk00=new int[_ln00]; for (int i=0;i<_ln00;i++){ Chk00[i]=0; }\n" +
            "_Ix[0]=ws_a; fd.Inspect_tallying(ws_s,_Ix,Chk00,\"a\",\"a\",\"\",\"\"); ws_a=_Ix[0];\n" +
            "_Ix[0]=ws_a; fd.Inspect_tallying(ws_s,_Ix,Chk00,\"c\",\"*\",\"x\",\"\"); ws_a=_Ix[0];\n" +
            "int _ln01=ws_s.length(); fd.Insp_rep=ws_s;\n" +
            "int [] Chk01=new int[_ln01]; for (int i=0;i<_ln01;i++){ Chk01[i]=0; }\n" +
            "_Sx[0]=ws_s; fd.Inspect_replacing(_Sx,Chk01,\"a\",\"a\",\"b\",\"\",\"\"); ws_s=_Sx[0];\n" +
            "_Sx[0]=ws_s; fd.Inspect_replacing(_Sx,Chk01,\"a\",\"c\",\"d\",\"\",\"\"); ws_s=_Sx[0];\n" +
            "_Sx[0]=ws_s; fd.Inspect_replacing(_Sx,Chk01,\"c\",\"*\",\"z\",\"\",\"q\"); ws_s=_Sx[0];\n", t.Code);
      }
   }
}
