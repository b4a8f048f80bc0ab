/*
 * Checks SEARCH as a while loop that tests the index bound, then each WHEN, then steps the index.
 * SEARCH ALL becomes a binary search on the key, whose 0-based result plus one lands in idx, and a
 * positive value takes the WHEN branch.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class SearchTests
   {
      [Fact]
      public void SearchLoopsAndSearchAllSearchesTheAscendingKey()
      {
         Translation t = Translation.Of(
            "search tbl varying idx at end display \"nf\" when tbl_key ( idx ) = ws_a display \"found\" end_search",
            "search all tbl at end display \"nf\" when tbl_key ( idx ) = ws_a display \"found\" end_search");
         Assert.Contains(
            "while (true) //SEARCH tbl\n{\n" +
            "if (idx > 5)\n{\nSystem.out.println(\"nf\");\nbreak;\n}\n" +
            "if (tbl_key[idx-1] == ws_a)\n{\nSystem.out.println(\"found\");\nbreak;\n}\n" +
            "idx += 1;\n}\n" +
            "if (( idx=Array.BinarySearch ( tbl_key,ws_a ) +1 ) > 0)\n{\nSystem.out.println(\"found\");\n}\n" +
            "else\n{\nSystem.out.println(\"nf\");\n}\n", t.Code);
      }
   }
}
