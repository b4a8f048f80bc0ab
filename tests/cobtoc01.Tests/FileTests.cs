/*
 * Checks that file verbs become calls on the fd object. Sequential files are opened through a path
 * variable and read with Read_S. mstfile, which has a key line in Data, is opened through a
 * table-name constant and is read, rewritten, deleted and started with key-based calls.
 */
using Xunit;

namespace cobtoc01.Tests
{
   public class FileTests
   {
      [Fact]
      public void FileVerbsCallTheFileObject()
      {
         Translation t = Translation.Of(
            "open input infile output outfile i-o mstfile",
            "read infile at end move 1 to ws_eof end_read",
            "read mstfile key mst_key invalid key display \"nk\" not invalid key display \"ok\" end_read",
            "write out_rec",
            "rewrite mst_rec",
            "delete mstfile",
            "start mstfile key >= mst_key",
            "close infile outfile mstfile",
            "open extend outfile");
         Assert.Contains("static String _TABL01 = \"table_name\"; //mstfile\n", t.Code);
         // A database connect comes before the first open, and the disconnect lands just before
         // the end-of-main marker. Each OPEN, EXTEND included, emits its own path declaration, and
         // the AT END and INVALID KEY branches test _End and _Inv.
         Assert.Contains(
            "dd_(); //Constructor\n" +
            "fd.Connect(); //DB\n" +
            "String infile=\"c:\\\\xxxx\\\\infile.txt\"; //open input\n" +
            "fd.Open(\"in\",\"infile\",infile);\n" +
            "String outfile=\"c:\\\\xxxx\\\\outfile.txt\"; //open output\n" +
            "fd.Open(\"out\",\"outfile\",outfile);\n" +
            "fd.Open(\"io\",\"mstfile\",_TABL01);\n" +
            "Read_S(\"infile\");\nif (( _End ))\n{\nws_eof=1;  Set(\"ws_eof\",ws_eof);\n}\n" +
            "Read_I(\"mstfile\",\"\",\"mst_key\");\n" +
            "if (( _Inv ))\n{\nSystem.out.println(\"nk\");\n}\n" +
            "if (( !_Inv ))\n{\nSystem.out.println(\"ok\");\n}\n" +
            "fd.WriteS(\"outfile\",\"out_rec\");\n" +
            "_Inv=fd.RewriteI(\"mstfile\",\"mst_rec\");\n" +
            "_Inv=fd.DeleteI(\"mstfile\");\n" +
            "_Inv=fd.StartI(\"mstfile\",\">=\",\"mst_key\");\n" +
            "fd.Close(\"infile\");\nfd.Close(\"outfile\");\nfd.Close(\"mstfile\");\n" +
            "String outfile=\"c:\\\\xxxx\\\\outfile.txt\"; //open output\n" +
            "fd.Open(\"ext\",\"outfile\",outfile);\n" +
            "fd.UnConnect(); //-> main 最後\n" +
            "} //end main\n", t.Code);
      }

      [Fact]
      public void StartKeyNotLessThanIsGreaterOrEqual()
      {
         // NOT LESS THAN turns into the same >= operator as the symbol form.
         Translation t = Translation.Of("start mstfile key not less than mst_key");
         Assert.Contains("_Inv=fd.StartI(\"mstfile\",\">=\",\"mst_key\");\n", t.Code);
      }
   }
}
