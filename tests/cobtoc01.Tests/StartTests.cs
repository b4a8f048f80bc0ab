/*
 * Checks that running with no argument, or with two arguments, prints the usage line and writes no
 * dd.java.
 */
using System;
using Xunit;

namespace cobtoc01.Tests
{
   public class StartTests
   {
      [Fact]
      public void WithoutOneInputFileItPrintsTheUsage()
      {
         foreach (String[] args in new String[][] { new String[0], new String[] { "a.txt", "b.txt" } })
         {
            Translation t = Translation.Start(Translation.NewFolder(), args);
            Assert.Contains("cobtojava USAGE: input file", t.Output);
            Assert.Null(t.Java);
         }
      }
   }
}
