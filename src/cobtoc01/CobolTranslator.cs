/*
 * Translates a COBOL program, already turned into a text file with marker lines, into Java source.
 * dd_set reads the data-division marker lines (a '^' plus a kind character) into shared static
 * hashtables, and pd_set loads the procedure-division lines into Apro and joins continuation
 * blocks. Both must run before open_read_parse, which registers paragraph and section names,
 * rewrites subscripts and reference modifications into Java syntax, and passes each line to
 * CodeGenerator.proc_codegen. Generated lines collect in Hout through Fwrite. Ftext then
 * re-indents them and merges them into dd.java around the Java skeleton that follows the "^java~="
 * marker of InputFile. Hvarsh loads a variable's descriptor into static fields that callers read
 * right after the call, so those fields hold only the most recent lookup.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace cobtoc01
{
   public static class CobolTranslator
   {
      /// <summary>
      /// Source file that Ftext_h reopens at the end to copy the Java skeleton that follows the
      /// "^java~=" marker.
      /// </summary>
      public static String InputFile;
      /// <summary>
      /// Set by dd_set from the text after a "^+" marker line.
      /// </summary>
      public static String Pg_name;
      public static int LOG = 0;
      /// <summary>
      /// Picks the output backend: "hash" keeps lines in Hout, and "file" streams them to
      /// Out_F_file. It starts as "hash" and is not assigned anywhere else in this class.
      /// </summary>
      private static String Out_F = "hash";
      private static StreamWriter Out_F_sw;
      private static int Out_F_open = 0;
      /// <summary>
      /// Work file used only in "file" mode: Fwrite_f writes it and Ftext_f copies it out.
      /// </summary>
      private static String Out_F_file = "cobtoc_work.txt";

      /// <summary>
      /// Output lines keyed by int index, from 0 up to CodeGenerator.OutputLineCount - 1. Each
      /// value carries its own line break, because Ftext_h uses Write, not WriteLine. Fread and
      /// Frewrite patch earlier lines by the index Fwrite returned.
      /// </summary>
      public static Hashtable Hout = new Hashtable();
      /// <summary>
      /// Extra lines written after every Hout line. Hout3ix is their count and the next free key.
      /// </summary>
      public static Hashtable Hout3 = new Hashtable();
      public static int Hout3ix  = 0;
      /// <summary>
      /// Filled from "^*" lines (Hsele) and "^?" lines (Hsele2), mapping the first word to the
      /// second. A repeated key silently overwrites.
      /// </summary>
      public static Hashtable Hsele = new Hashtable();
      public static Hashtable Hsele2 = new Hashtable();
      /// <summary>
      /// Each value is a '|'-separated descriptor whose ten fields Hvarsh splits, in order, into
      /// Level, PictureClause, _Redf, _Ocurs, ParentItem, _Ocurs_set, _Offs, _Keta, Scale and
      /// _Type.
      /// </summary>
      public static Hashtable Hvar = new Hashtable();        //変数
      public static Hashtable Hchild = new Hashtable();	      //変数の定義子
      public static Hashtable Hindex = new Hashtable();      //変数の相対位置
      /// <summary>
      /// After the first pass of open_read_parse each value is ""; proc_para then replaces it with
      /// the Hout index of the emitted label line.
      /// </summary>
      public static Hashtable Hparag = new Hashtable();      //段落名
      public static Hashtable Hsection = new Hashtable();      //節名
      public static Hashtable Hascend = new Hashtable();      //変数の昇順降順

      /// <summary>
      /// Variable names in definition order, with a fixed capacity of 1000 entries; Avar_ix is the
      /// count.
      /// </summary>
      public static String[] Avar = new String[1000];
      public static int   Avar_ix = 0;

      /// <summary>
      /// Procedure-division lines from pd_set. The array doubles when full, and lines absorbed by a
      /// continuation join are set to "".
      /// </summary>
      public static String[] Apro = new String[3000];
      public static int      Apro_ix = 0;

      private static int    Array_set_sw = 0;
      /// <summary>
      /// Set to 1 when pd_set meets a line starting with "~&lt;", which turns on the join pass.
      /// </summary>
      private static int    Cr_rn = 0;

      private static int    Connec = 0;

      /// <summary>
      /// Descriptor of the last variable looked up by Hvarsh. After a failed lookup the strings are
      /// "" and the ints are -1.
      /// </summary>
      public static String Level;
      public static String PictureClause;
      public static String _Redf;
      public static String _Ocurs, ParentItem, _Ocurs_set;
      public static int    _Offs, _Keta, Scale;
      public static int    _Type;

      public static void dd_set(String file)
      {
         StreamReader inFile = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));
         String tmp;

         for (;;)
         {
            tmp = inFile.ReadLine();
            // Reading stops at the first line containing both "procedure " and " division"; what
            // follows is pd_set's input.
            if (tmp == null || (tmp.IndexOf("procedure ") >= 0 && tmp.IndexOf(" division") >= 0))
            {
               break;
            }
            // Every marker is two characters long, so shorter lines can hold no marker and are
            // skipped.
            if (tmp.Length < 2)
            {
               continue;
            }
            if (tmp[0] == '^' && tmp[1] == '_')
            {
              // PERLで変数へ値をセットします
               perl_var_val(tmp);
            }
            // Each handler strips the two marker characters and splits the rest on single spaces:
            // "^*" and "^?" give file selections, "^/" index variables, "^!" sort order, and "^:"
            // child lists.
            if (tmp[0] == '^' && tmp[1] == '*')
            {
               perl_select_file(tmp);
            }
            if (tmp[0] == '^' && tmp[1] == '?')
            {
               perl_select_file2(tmp);
            }
            if (tmp[0] == '^' && tmp[1] == '/')
            {
               perl_index_var(tmp);
            }
            if (tmp[0] == '^' && tmp[1] == '!')
            {
               perl_ascend_var(tmp);
            }
            if (tmp[0] == '^' && tmp[1] == ':')
            {
               perl_child_list(tmp);
            }
            if (tmp[0] == '^')
            {

               // "^+" carries the program name as the rest of the line.
               if (tmp[1] == '+')
               {
                  tmp = tmp.Remove(0, 2);
                  Pg_name = tmp;
               }
            }
         }
         inFile.Close();
      }

      //PROCEDURE DIVISIOB USING 以降を抜き出す。
      //1行に纏める("~<" , ">~")
      // ~<1234567890
      // 123456789>~
      public static void pd_set(String file)
      {
         StreamReader infile = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));
         String tmp;
         int i;
         int pd_flg = 0;

         for (;;)
         {
            tmp = infile.ReadLine();
            // "^java~=" ends the COBOL text; the lines after it are the Java skeleton that Ftext_h
            // copies.
            if (tmp == null || (tmp.IndexOf("^java~=") >= 0))
               break;
            // The division header itself is not stored; pd_flg only enables storing from the next
            // line on.
            if (tmp.IndexOf("procedure ") >= 0 && tmp.IndexOf(" division") >= 0)
            {
               pd_flg = 1;
               continue;
            }
            if (pd_flg == 0)
               continue;
            if (tmp == "")
            {
               continue;
            }
            if (tmp[0] == '~' && tmp[1] == '<')
            {
               Cr_rn = 1;
            }
            // Doubling keeps appends cheap, e.g. 3000 slots grow to 6000 on the 3001st line.
            if (Apro_ix == Apro.Length)
            {
               Array.Resize(ref Apro, Apro.Length * 2);
            }
            Apro[Apro_ix] = tmp;
            Apro_ix++;
         }
         infile.Close();
         //
         //1(継続)行に纏める(~< と >~)
         //
         if (Cr_rn == 1)
         {
            int j;
            String WK = "";

            for (i = 0; i < Apro_ix; i++)
            {
               WK = Apro[i];
               if (WK == "")
               {
                  continue;
               }
               // Example: "~<move a" followed by "  to b>~" becomes "move a   to b". Each
               // following line is appended after one space, middle lines are right-trimmed, and
               // both markers are removed.
               if (WK[0] == '~' && WK[1] == '<')
               {
                  String WK2 = "";
                  String WK3 = "";
                  int ii = 0;
                  for (j = i + 1; j < Apro_ix; j++)
                  {
                     WK2 = Apro[j];
                     if (WK2.IndexOf(">~") >= 0)
                     {
                        WK2 = WK2.Replace(">~", "");
                        WK3 = WK3 + " " + WK2;
                        Apro[j] = "";
                        ii = j;
                        break;
                     }
                     WK2 = WK2.TrimEnd();
                     WK3 = WK3 + " " + WK2;
                     Apro[j] = "";
                  }
                  WK += WK3;
                  WK = WK.Replace("~<", "");
                  WK = WK.Replace(">~", "");
                  Apro[i] = WK;
                  // Resumes after the line that held ">~"; the loop's i++ steps past it, since it
                  // is now "".
                  i = ii;
               }
            }
         }
      }

      public static void ary_clear()
      {
         // Blanks every routine name and THRU end name slot in CodeGenerator, up to its
         // TableCapacity.
         for (int I = 0; I < CodeGenerator.TableCapacity; I++)
         {
            CodeGenerator.RoutineNames[I] = CodeGenerator.ThruEndNames[I] = "";
         }
      }
      //パラグラフ名の決定し、Javaに変更
      public static void open_read_parse()
      {
         String W1 = "";
         int i, ii, kk, ll, ss;
         String[] WKA;
         String data;
         //
         //podulus 名(パラグラフ名)
         //
         for (i = 0; i < Apro_ix; i++)
         {
            W1 = Apro[i];
            if (W1 == "")
            {
               continue;
            }
            // Lines starting with '_' are paragraph headers, or section headers when followed by "
            // section".
            if (W1[0] == '_')
            {
               if (W1.IndexOf(" section") >= 0)
               {
                  WKA = W1.Split(' ');
                  // "section" must be the second space-separated word, otherwise the program
                  // exits. A section name goes into both Hsection and Hparag.
                  if (WKA[1] == "section")
                  {
                     W1 = WKA[0];
                     if (Hsection.ContainsKey(W1))
                     {
                        Console.WriteLine("open_read_parse 節名すでにあります？ " + W1);
                        Environment.Exit(0);
                     }
                     Hsection[W1] = "";
                  }
                  else
                  {
                     Console.WriteLine("open_read_parse 節、段落名？ " + W1);
                     Environment.Exit(0);
                  }
               }
               // A name used twice, whether as a section or a paragraph, stops the run.
               if (Hparag.ContainsKey(W1))
               {
                  Console.WriteLine("open_read_parse 節、段落名すでにあります？ " + W1);
                  Environment.Exit(0);
               }
               Hparag[W1] = "";
            
            }
         }
         // paraix stays 0 and is passed unchanged to every proc_codegen call.
         int paraix = 0;
         for (i = 0; i < Apro_ix; i++)
         {
            W1 = Apro[i];
            if (W1 == "")
            {
               continue;
            }
            // A '#' line becomes a Java // comment and skips code generation.
            if (W1[0] == '#')
            {
               W1 = "//" + W1 + "\r\n";
               Fwrite("w01", "", W1);
               continue;
            }
            proc_para(W1);
            // Lines with a double quote get special care so that quoted text is not rewritten as
            // subscripts.
            if (W1.IndexOf("\"") >= 0)
            {
               kk = 0;
               ll = 0;
               for (ii = 0; ii < W1.Length; ii++)
               {
                  // kk tracks whether the scan is inside quotes. ll is set when the quoted text
                  // holds '(', ')', ',', '+' or '-', the characters array_chk2 would otherwise
                  // rewrite.
                  if (kk == 0 && W1[ii] == '"')
                  {
                     kk = 1;
                  }
                  else if (kk == 1 && W1[ii] == '"')
                  {
                     kk = 0;
                  }
                  else if (kk == 1)
                  {
                     if (W1[ii] == '(' || W1[ii] == ')')
                     {
                        ll = 1;
                        break;
                     }
                     if (W1[ii] == ',' || W1[ii] == '+' || W1[ii] == '-')
                     {
                        ll = 1;
                        break;
                     }
                  }
               }
               if (ll == 0)
               {
                  array_chk2(ref W1);
               }
               else
               {
                  ss = 0;
                  // A trailing quote is cut off before the split so that text outside quotes
                  // always lands at the even indexes.
                  if (W1[W1.Length - 1] == '"')
                  {
                     ss = 1;
                  }
                  //
                  //ダブルクォート文字だけ
                  //
                  WKA = W1.Substring(0, W1.Length - ss).Split('"');
                  kk = WKA.Length;
                  // Example: move "a(1)" to x ( i ) splits into "move ", "a(1)", " to x ( i )".
                  // Only indexes 0 and 2 are rewritten, and padding with spaces keeps their tokens
                  // apart from the quotes.
                  for (ii = 0; ii < kk; ii = ii + 2)
                  {
                     array_chk2(ref WKA[ii]);
                     WKA[ii] = ' ' + WKA[ii] + ' ';
                  }
                  data = String.Join("\"", WKA);
                  if (ss == 1)
                  {
                     data = data + '"';
                  }
                  W1 = data;
               }; // W1.IndexOf("\"")
            }
            else
            {
               //
               //ブランクを入れて配列にSPLIT
               //
               array_chk2(ref W1);
            }
            CodeGenerator.proc_codegen(paraix, W1);
         }
      }

      private static void proc_para(String sx)
      {
         String W2 = "";
         // An "exit" line yields only a "//exit" comment at base indentation, which Ftext_h later
         // recognises and keeps.
         if (sx == "exit")
         {
            CodeGenerator.if_depth(0, ref W2, CodeGenerator.IfDepth);
            W2 = String.Format("{0}//{1}\r\n", CodeGenerator.IndentLevel0, sx);
            Fwrite("w01", "", W2);
            return;
         }
         // Only '_' header lines produce a label here; other lines are left to proc_codegen.
         if (sx[0] != '_')
         {
            return;
         }
         int sect = 0;
         if (sx.IndexOf(" section") >= 0)
         {
            String[] W = sx.Split(' ');
            if (W[1] == "section")
            {
               sx = W[0];
               sect = 1;
            }
            else
            {
               Console.WriteLine("proc_para 節、段落名？ " + sx);
               Environment.Exit(0);
            }
         }
         CodeGenerator.if_depth(0, ref W2, CodeGenerator.IfDepth);
         W2 = String.Format("{0}{1}:\r\n", CodeGenerator.IndentLevel0, sx);
         // ix is the Hout index of the label line "name:", stored below as the jump position of
         // the paragraph or section.
         int ix = Fwrite("w01", "", W2);
         
         // Sections also record their position in Hsection. ParagraphKinds marks each entry 1 for
         // a section and 0 for a paragraph, in parallel with Para and Pa_ichi at the same Pa_idx.
         if (sect == 1)
         {
            if (!Hsection.ContainsKey(sx))
            {
               Console.WriteLine("proc_para 節名ない？ " + sx);
               Environment.Exit(0);
            }
            Hsection[sx] = ix;
            CodeGenerator.ParagraphKinds[CodeGenerator.Pa_idx] = 1;
         }
         if (sect == 0){
            CodeGenerator.ParagraphKinds[CodeGenerator.Pa_idx] = 0;
         }
         // A header not seen in the first pass exits the program.
         if (!Hparag.ContainsKey(sx))
         {
            Console.WriteLine("proc_para 節、段落名ない？ " + sx);
            Environment.Exit(0);
         }
         Hparag[sx] = ix;
         CodeGenerator.Para[CodeGenerator.Pa_idx] = sx;
         CodeGenerator.Pa_ichi[CodeGenerator.Pa_idx] = ix;
         CodeGenerator.Pa_idx++;
      }

      public static void suji_chk_arith(String pic, int type, ref String ss)
      {
         int i, ier, ii;
         Boolean isFind;
         String W1 = "";
         String[] AA;
         int wwn;
         int ANS = 0;
         String hens = "";
         // pic and type describe the target of an arithmetic expression ss whose tokens are
         // separated by spaces. Type 10 is refused with a message and ss is left as it is.
         if (type == 10)
         {
            Console.WriteLine("suji_chk_arith ER? type? return " + pic + " " + type);
            return;
         }
         int n = pic.IndexOf("v");
         W1 = "";
         AA = ss.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
         wwn = AA.Length;
         ANS = 0;
         hens = "";
         for (i = 0; i < wwn; i++)
         {
            // Operators are skipped; only operands can call for a cast.
            if (AA[i] == "+" || AA[i] == "-" || AA[i] == "*" || AA[i] == "/" || AA[i] == "%")
            {
               continue;
            }
            // Hvarsh sets _Type to the operand's type, which is compared with the target type
            // below.
            isFind = Hvarsh(AA[i], ref W1);
            if (isFind)
            {
               {
                  // Casts: an int target (20/21) gets "(int)" for operands of type 30–41 or 50/51;
                  // a long target (30/31) gets "(long)" for 40/41 or 50/51; a 40/41 target gets
                  // "(double)" for 50/51.
                  if (type == 20 || type == 21)
                  {
                     if (_Type != 20 && _Type != 21)
                     {
                        if (_Type >= 30 && _Type <= 41)
                        {
                           hens = "(int)";
                        }
                        else if (_Type == 50 || _Type == 51)
                        {
                           hens = "(int)";
                        }
                     }
                  }
                  else if (type == 30 || type == 31)
                  {
                     if (_Type < 20 || _Type > 31)
                     {
                        if (_Type == 40 || _Type == 41)
                        {
                           hens = "(long)";
                        }
                        else if (_Type == 50 || _Type == 51)
                        {
                           hens = "(long)";
                        }
                     }
                  }
                  else if (type == 40 || type == 41)
                  {
                     if (_Type != 20 && _Type != 21 && _Type != 30 && _Type != 31 && _Type != 40 && _Type != 41)
                     {
                        if (_Type == 50 || _Type == 51)
                        {
                           hens = "(double)";
                        }
                     }
                  }
                  // A variable operand that needs no cast moves on to the next token without the
                  // literal check.
                  if (hens == "")
                  {
                     continue;
                  }
               }
               ANS = 9;
               break;
            }  //end if(isFind){...
            // Tokens that are not variables are tested as numeric literals. s is a copy, so the
            // prefix CheckNumericLiteral adds never reaches ss.
            ier = 0;
            int kes = 0;
            String s = AA[i];
            ii = CheckNumericLiteral(pic, type, ref ier, ref kes, ref s);
            if (ii == 1)
            {
               // kes > 0 means the literal has decimal digits, which an int or long target cannot
               // hold without a cast.
               if (kes > 0)
               {
                  ANS = 1;
               }
            }
            if (type == 20 || type == 21)
            {
               if (ANS == 1)
               {
                  hens = "(int)";
               }
            }
            else if (type == 30 || type == 31)
            {
               if (ANS == 1)
               {
                  hens = "(long)";
               }
            }

            if (hens == "")
            {
               continue;
            }
            ANS = 9;
            break;
         }
         // Example: type 20 and ss "x + 1.5", with x of type 20: x needs no cast, 1.5 has kes 1,
         // so ss becomes "(int)(x + 1.5)".
         if (ANS == 9)
         {
            ss = hens + "(" + ss + ")";
         }
      }

      public static int CheckNumericLiteral(String pic, int type, ref int sign, ref int kes, ref String xx)
      {
         int i;
         int iii, sss, yyy;
         int WKI;
         int dotcnt = 0;

         // Returns 1 when xx is a number made of digits and at most one dot, 0 when it is not, and
         // 9 when it is numeric but pic contains "x" or "S". sign reports 0 for none, 1 for '-', 2
         // for '+', plus 10 for an L suffix and 20 for a D suffix.
         iii = 1;
         sss = 0;
         yyy = xx.Length - 1;
         sign = 0;
         int lflg = 0;
         int dflg = 0;

         //123.45-のように符号が後にある場合を考慮する必要がなさそうなのでここでは考慮しない。
         if (xx[0] == '-' || xx[0] == '+')
         {
            sss = 1;
            if (xx[0] == '-')
            {
               sign = 1;
            }
            else if (xx[0] == '+')
            {
               sign = 2;
            }
         }

         // A trailing L or D suffix is left out of the digit scan by ending the scan one character
         // earlier.
         if ( xx[yyy] == 'l' || xx[yyy] == 'L' )
         {
            yyy = xx.Length - 2;
            lflg = 1;
            sign = sign + 10;
         }
         if (xx[yyy] == 'd' || xx[yyy] == 'D')
         {
            yyy = xx.Length - 2;
            dflg = 1;
            sign = sign + 20;
         }
         WKI = -1;
         // Any character other than a digit or '.' ends the scan with iii = 0, and then no other
         // output is set.
         for (i = sss; i <= yyy; i++)
         {
            if (xx[i] == '.')
            {
               WKI = i;
               dotcnt++;
            }
            if (xx[i] != '.')
            {
               if (xx[i] < '0' || xx[i] > '9')
               {
                  iii = 0;
                  break;
               }
            }
         }
         if (iii == 1){
            // kes is the count of digits after a single dot. Example: "-12.50" gives sss 1, yyy 5
            // and a dot at 3, so kes = 2.
            if (dotcnt == 1 && WKI >= sss && WKI <= yyy)
            {
               kes = yyy - WKI;
            }
            else
            {
               kes = 0;
            }

            if (pic.IndexOf("x") >= 0 || pic.IndexOf("S") >= 0 )
            {
               Console.WriteLine("suji_chk ER PIC? return=9 " + pic + " " + xx);
               return 9;
            }
            // For int targets, "(int)" is prefixed to literals with decimals, a D suffix, or an L
            // suffix without decimals. For long targets, "(long)" is prefixed to literals with
            // decimals or a D suffix.
            if (type == 20 || type == 21)
            {
               if (kes > 0 || dflg == 1 )
               {
                  xx = "(int)" + xx;
               }
               else if (kes == 0 && lflg == 1)
               {
                  xx = "(int)" + xx;
               }
            }
            if (type == 30 || type == 31)
            {
               if (kes > 0 || dflg == 1)
               {
                  xx = "(long)" + xx;
               }
            }
         }
         return iii;
      }

      //      JAVAの配列を数値から[ ]に変更。
      //
      //      (変数1 変数2 -1 変数3)による数字を[変数1][変数2][変数3-1]
      //      の形式にする。
      //      数値オンリーは-1して[]でかこう
      //      文字列.SUBSTR(...)
      //      { -1... }
      //　
      // ブランクが入っていまっせ、と前提。>2019.1.2
      //
      public static void array_chk2(ref String sx)
      {
         Boolean isFind;
         String T1, T2, T3;
         String RW = "";
         String[] AA;
         String[] BB;
         int n, i;
         String sx2;
         int rr=0;
         // The line is returned unchanged unless it holds both '(' and ')' or both '{' and '}'.
         if (sx.IndexOf("(") < 0 || sx.IndexOf(")") < 0)
         {
            if (sx.IndexOf("{") < 0 || sx.IndexOf("}") < 0)
            {
               return;
            }
         }
         // Subscript phase: "name ( ... )" becomes "name[...]" for variables whose occurs field is
         // not "0"; tokens must be separated by spaces.
         if (sx.IndexOf("(") >= 0 && sx.IndexOf(")") >= 0)
         {
            int A1 = -1;
            int A2 = -1;
            sx2 = sx;
            for (; ; )
            {
               AA = sx2.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
               rr = AA.Length;
               for (n = 0; n < rr; n++)
               {
                  A2 = A1 = -1;
                  if (n - 1 >= 0 && AA[n] == "(")
                  {
                     A1 = A2 = n;
                     isFind = Hvarsh(AA[n - 1], ref RW);
                     if (isFind && _Ocurs_set != "0")
                     {
                        // The matching ")" is searched for, and the match is dropped if another
                        // "(" comes first, so only innermost groups are rewritten.
                        for (i = n + 1; i < rr; i++)
                        {
                           if (AA[i] == "(")
                           {
                              break;
                           }
                           if (AA[i] == ")")
                           {
                              A2 = i;
                              break;
                           }
                        }
                        if (A1 > 0 && A2 > 0)
                        {
                           T1 = T2 = T3 = "";
                           //a[1]before a[2]array a[3]after
                           T1 = String.Join(" ", AA, 0, A1 - 1 + 1);
                           T2 = String.Join(" ", AA, A1, A2 - A1 + 1);
                           if (A2 < rr - 1)
                              T3 = String.Join(" ", AA, A2 + 1, rr - 1 - (A2 + 1) + 1);
                           array_set2(_Ocurs_set, ref T2);
                           // T1 and T2 are joined without a space so the brackets attach to the
                           // name. Example: "a ( i )" becomes "a[i-1]".
                           sx2 = T1 + T2 + " " + T3;
                           break;
                        }
                     }
                  } //end if (AA[n] == "("){...
               }
               // A pass that rewrites a group breaks out with A1 set, so the line is re-split and
               // scanned again from the start until no group is left.
               if (A1 < 0)
               {
                  break;
               }
            } //end for(){...
            // array_set2 separates subscripts with commas, so "[i-1,1]" turns into "[i-1][1]".
            // Every comma still on the line is changed.
            sx2 = sx2.Replace(",", "][");

            sx = sx2;
         }

         if (sx.IndexOf("{") < 0 || sx.IndexOf("}") < 0)
         {
            return;
         }
         // Reference-modification phase: "name { start : length }" becomes a Java substring call.
         String W2;
         AA = sx.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
         rr = AA.Length;
         W2 = "";
         int ff = -1;
         for (n = 0; n < rr; n++)
         {
            if (AA[n] == "{")
            {
               ff = -1;
               T1 = AA[n - 1];
               W2 = "(";
               AA[n] = "";
               // ':' becomes "-1," (or "-1" right before '}') and '}' becomes ')'. Example: "{ 3 :
               // 5 }" collects "(3-1,5)".
               for (i = n + 1; i < rr; i++)
               {
                  if (AA[i] == ":")
                  {
                     if (i + 1 < rr && AA[i + 1] == "}")
                     {
                        AA[i] = "-1";
                     }
                     else
                     {
                        AA[i] = "-1,";
                     }
                  }
                  if (AA[i] == "}")
                  {
                     AA[i] = ")";
                     ff = i;
                  }
                  W2 = W2 + AA[i];
                  AA[i] = "";
                  if (ff > 0)
                  {
                     break;
                  }
               }
               // With a length, the end is start plus length: "(3-1,5)" becomes "(3-1,3-1+5)", so
               // COBOL start 3 and length 5 map to substring(2,7).
               if (W2.IndexOf(",") >= 0)
               {
                  T2 = W2;
                  T2 = T2.Replace("(", "");
                  T2 = T2.Replace(")", "");
                  BB = T2.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                  W2 = "(" + BB[0] + "," + BB[0] + "+" + BB[1] + ")";
               }
               //JAVAは.substring(7,7+5)  です.
               AA[n - 1] = AA[n - 1] + ".substring" + W2;
            }
         }
         // Tokens emptied above are joined as extra spaces.
         String W1 = String.Join(" ", AA);
         sx = W1;

      }

      public static Boolean IsUnsignedInteger(String xx)
      {
         Boolean W = true;
         int i;
         int iii;

         // Accepts digits after an optional leading '+'; "-3" and "1.5" give false.
         if (xx[0] == '+')
         {
            iii = 1;
         }
         else
         {
            iii = 0;
         }
         for (i = iii; i < xx.Length; i++)
         {
            if (xx[i] < '0' || xx[i] > '9')
            {
               W = false;
               break;
            }
         }
         return W;
      }
//      JAVAの配列を数値から[ ]に変更。
//
//      (変数1 変数2 -1 変数3)による数字を[変数1][変数2][変数3-1]
//      の形式にする。
//      文字列.SUBSTR(...)
      public static void array_set2(String ocurs_set, ref String sx)
      {
         int i;
         int A1;
         int n;
         String W1;
         String WW;
         String RW="";

         // sx is a space-separated "( ... )" group. It is turned into "[...]", with each subscript
         // made zero-based.
         if (sx.IndexOf("(") < 0 || sx.IndexOf(")") < 0)
         {
            return;
         }
         Boolean isFind;

         // cocc is the number of ':' characters in ocurs_set, used as the subscript count of this
         // variable; 0 means a character field.
         int cocc = ocurs_set.Length - ocurs_set.Replace(":", "").Length;
         W1 = sx;
         //
         //occurs数を超えるあるデータはセットしない
         //
         if (cocc > 0)
         {
            // Inserts " ," between subscripts written side by side. Example, with i and j defined
            // variables and cocc 1: "( i j )" becomes "( i , j )".
            String WK2 = sx;
            String[] AA = WK2.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int AA_len = AA.Length;
            int occn = 0;
            n = 0;
            for (i = 0; i < AA_len; i++)
            {
               if (AA[i] == "(" || AA[i] == ")")
               {
                  continue;
               }
               isFind = Hvarsh(AA[i], ref RW);
               // Only defined variables and unsigned integers begin a subscript; other tokens are
               // skipped.
               if (!isFind && !IsUnsignedInteger(AA[i]))
               {
                  continue;
               }
               if (i + 1 < AA_len)
               {
                  // "i + 1" is one subscript of three tokens: the counter jumps past the
                  // separating comma, or a comma is appended to its third token.
                  if (AA[i + 1] == "+" || AA[i + 1] == "-")
                  {
                     //
                     // num(1+1) 
                     //
                     if (i + 3 < AA_len && AA[i + 3] == ",")
                     {
                        occn++;
                        i = i + 3;
                        n++;
                     }
                     else if (i + 2 < AA_len)
                     {
                        AA[i + 2] = AA[i + 2] + " ,";
                        occn++;
                        i = i + 2;
                     }
                     if (occn >= cocc)
                     {
                        break;
                     }
                     continue;
                  }
                  if (AA[i + 1] == ",")
                  {
                     occn++;
                     i++;
                     n++;
                  }
                  else if (Hvarsh(AA[i + 1], ref RW) == true || IsUnsignedInteger(AA[i + 1]))
                  {
                     AA[i] = AA[i] + " ,";
                     occn++;
                  }
                  if (occn >= cocc)
                  {
                     break;
                  }
                  continue;
               }
            }
            // Fewer subscripts than cocc ends the run with a message.
            if (occn < cocc)
            {
               Console.WriteLine("array_set2 ERR! 配列次元？ " + sx + ' ' + cocc + ' ' + occn);
               Environment.Exit(0);
            }
            // The inserted " ," becomes its own token when W1 is split again below.
            W1 = String.Join(" ", AA);
         }

         //配列は変数建なので、これが組み込まれる。
         //（JAVAで0から始まるので、-1する処理を入れる。)
         W1 = W1.Replace("(", "[");
         W1 = W1.Replace(")", "]");
         String[] rrr = W1.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
         int rrn = rrr.Length;
         if (cocc == 0)
         {
            //
            // 配列ではなく文字列中の文字フィールド  XX( )とあるやつ
            //
            n = rrn - 1;
            // The last subscript is made zero-based. A "+ 1" tail becomes "+0" and its operator
            // token blank, so "i + 1" ends as "i+0"; "- 1" becomes "-2".
            if ((n - 2) >= 0 && (rrr[n - 2] == "+" || rrr[n - 2] == "-") && IsUnsignedInteger(rrr[n - 1]))
            {
               WW = rrr[n - 2] + rrr[n - 1];
               A1 = Convert.ToInt32(WW);
               A1 = A1 - 1;
               if (A1 >= 0)
               {
                  WW = "+" + Convert.ToString(A1);
               }
               else
               {
                  WW = Convert.ToString(A1);
               }
               rrr[n - 1] = WW;
               rrr[n - 2] = " ";
            }
            else if ((n - 1) >= 0 && IsUnsignedInteger(rrr[n - 1]))
            {
               A1 = Convert.ToInt32(rrr[n - 1]);
               A1 = A1 - 1;
               WW = Convert.ToString(A1);
               rrr[n - 1] = WW;
            }
            else
            {
               // Any other operand gets "-1" appended, e.g. k becomes "k-1".
               rrr[n - 1] = rrr[n - 1] + "-1";
            }
         }
         else
         {
            n = rrn - 1;
            if ((n - 2) >= 0 && (rrr[n - 2] == "+" || rrr[n - 2] == "-") && IsUnsignedInteger(rrr[n - 1]))
            {
               WW = rrr[n - 2] + rrr[n - 1];
               A1 = Convert.ToInt32(WW);
               A1 = A1 - 1;
               if (A1 >= 0)
               {
                  WW = "+" + Convert.ToString(A1);
               }
               else
               {
                  WW = Convert.ToString(A1);
               }
               rrr[n - 1] = WW;
               rrr[n - 2] = " ";
            }
            else if ((n - 1) >= 0 && IsUnsignedInteger(rrr[n - 1]))
            {
               A1 = Convert.ToInt32(rrr[n - 1]);
               A1 = A1 - 1;
               WW = Convert.ToString(A1);
               rrr[n - 1] = WW;
            }
            else
            {
               rrr[n - 1] = rrr[n - 1] + "-1";
            }
            // The same adjustment goes to the subscript before each comma, at most cocc commas.
            // Example: "[ i , 2 ]" becomes "[i-1,1]".
            int cocc2 = 0;
            n = 1;
            for (i = n; i < rrn; i++)
            {
               if (rrr[i] == ",")
               {
                  if ((i - 2) >= 0 && (rrr[i - 2] == "+" || rrr[i - 2] == "-") && IsUnsignedInteger(rrr[i - 1]))
                  {
                     WW = rrr[i - 2] + rrr[i - 1];
                     A1 = Convert.ToInt32(WW);
                     A1 = A1 - 1;
                     if (A1 >= 0)
                     {
                        WW = "+" + Convert.ToString(A1);
                     }
                     else
                     {
                        WW = Convert.ToString(A1);
                     }
                     rrr[i - 1] = WW;
                     rrr[i - 2] = " ";
                  }
                  else if ((i-1)>=0 && IsUnsignedInteger(rrr[i-1]))
                  {
                     A1 = Convert.ToInt32(rrr[i - 1]);
                     A1 = A1 - 1;
                     WW = Convert.ToString(A1);
                     rrr[i - 1] = WW;
                  }
                  else 
                  {
                     rrr[i - 1] = rrr[i - 1] + "-1";
                  }
                  cocc2++;
                  if (cocc2 >= cocc)
                  {
                     break;
                  }
               }
            } //内側のfor
         }
         // Spaces around brackets and commas, then all spaces, are removed so the group becomes
         // one token.
         W1 = String.Join(" ", rrr);
         W1 = W1.Replace("[ ", "[");
         W1 = W1.Replace(" ]", "]");
         W1 = W1.Replace(" , ", ",");
         W1 = W1.Replace(" ", "");
         sx = W1;
      }

      public static void perl_select_file2(String sx)
      {
         // "^?name value" maps name to value in Hsele2; a line without a second word fails on
         // ss[1].
         sx = sx.Remove(0, 2);
         String[] ss = sx.Split(' ');
         Hsele2[ss[0]] = ss[1];
      }

      public static void perl_select_file(String sx)
      {
         sx = sx.Remove(0, 2);
         String[] ss = sx.Split(' ');
         Hsele[ss[0]] = ss[1];
      }

      public static void perl_var_val(String sx)
      {
         // The key is the first word. The value is the second word, cut at "_^" when the line
         // contains that marker.
         sx = sx.Remove(0, 2);
         String[] d = sx.Split(' ');
         String kk;
         String val;
         if (sx.IndexOf("_^") >= 0)
         {
            String[] tt = {"_^"};
            String[] ff = d[1].Split(tt, StringSplitOptions.None);
            val = ff[0];
         }
         else
         {
            val = d[1];
         }
         kk = d[0];

         // Each name may be defined once; a repeat exits the program.
         if (Hvar.ContainsKey(kk))
         {
            Console.WriteLine("perl_var_val Hvar ＶＡＲすでにあります。？ " + kk);
            Environment.Exit(0);
         }
         Hvar[kk] = val;
         Avar[Avar_ix++] = kk;
      }

      public static void perl_index_var(String sx)
      {
         sx = sx.Remove(0, 2);
         String[] d = sx.Split(' ');
         String kk;
         kk = d[0];

         if (Hvar.ContainsKey(kk))
         {
            Console.WriteLine("perl_index_var Hvar ＶＡＲすでにあります。？ " + kk);
            Environment.Exit(0);
         }
         // Index variables get a fixed descriptor in Hvarsh's layout: picture 9(9), occurs field
         // "0", 9 digits, scale 0, type 20. Hindex keeps the second word of the line.
         Hvar[kk] = "79|9(9)|0|0|+|0|0|9|0|20";
         Hindex[kk] = d[1];
         Avar[Avar_ix++] = kk;
      }

      public static void perl_ascend_var(String sx)
      {
         sx = sx.Remove(0, 2);
         String[] d = sx.Split(' ');
         String kk;
         kk = d[0];

         // A repeated name in Hascend exits the program, as does one in Hchild below.
         if (Hascend.ContainsKey(kk))
         {
            Console.WriteLine("perl_ascend_var Hascend ＶＡＲすでにあります。？ " + kk);
            Environment.Exit(0);
         }
         Hascend[kk] = d[1];
      }

      public static void perl_child_list(String sx)
      {
         sx = sx.Remove(0, 2);
         String[] d = sx.Split(' ');
         String kk;
         kk = d[0];

         if (Hchild.ContainsKey(kk))
         {
            Console.WriteLine("perl_child_list Hchild ＶＡＲすでにあります。？ " + kk);
            Environment.Exit(0);
         }
         Hchild[kk] = d[1];
      }
      //////////////////////////////////////////////
      //   外部ファイルの読み込み、書き込み
      //
      public static void Ftext(String file, String kbn)
      {
         // kbn is not used by either path.
         if (Out_F == "file")
         {
            Ftext_f(file, kbn);
            return;
         }
         if (Out_F == "hash")
         {
            Ftext_h(file, kbn);
            return;
         }
      }

      public static void Ftext_f(String file, String kbn)
      {
         String W1;
         // The work writer is closed first so that all its buffered lines are in the work file
         // before it is read.
         if (Out_F_open == 1)
         {
            Out_F_sw.Close();
            Out_F_open = 0;
         }
         StreamWriter swSYS = new StreamWriter(file, false, Encoding.GetEncoding("Shift_JIS"));
         StreamReader srSYS = new StreamReader(Out_F_file, Encoding.GetEncoding("Shift_JIS"));
         for (;;)
         {
            W1 = srSYS.ReadLine();
            if (W1 == null)
            {
               break;
            }
            // Blank lines are dropped while copying the work file to file.
            if (W1 == "")
            {
               continue;
            }
            swSYS.WriteLine(W1);
         }
         srSYS.Close();
         swSYS.Close();
      }

      public static void Ftext_h(String file, String kbn)
      {
         int i;
         String WK;

         //
         // Javaファイル生成
         //
         StreamWriter swSYS = new StreamWriter(file, false, Encoding.GetEncoding("Shift_JIS"));
         // Step one: Hout lines, then Hout3 lines, go to file as written, skipping empty entries.
         for (i = 0; i < CodeGenerator.OutputLineCount; i++)
         {
            WK = (String)Hout[i];
            if (WK == "")
            {
               continue;
            }
            swSYS.Write(WK);
         }
         for (i = 0; i < Hout3ix; i++)
         {
            WK = (String)Hout3[i];
            if (WK == "")
            {
               continue;
            }
            swSYS.Write(WK);
         }
         swSYS.Close();
         //----------------------------------------

         StreamReader srSYS = new StreamReader(file, Encoding.GetEncoding("Shift_JIS"));
         StreamWriter swWOT = new StreamWriter("cobtoc_wot.txt", false, Encoding.GetEncoding("Shift_JIS"));
         int dbFlg = 0;
         String W1;
         String W2 = "";
         int WW;
         // Any key in CodeGenerator.Htabl means database tables are used, so a connect call is put
         // first.
         foreach (String VAL in CodeGenerator.Htabl.Keys)
         {
            dbFlg = 1;
            break;
         }
         if (dbFlg == 1)
         {
            W1 = "      fd.Connect(); //DB";
            swWOT.WriteLine(W1);
         }

         WW = 0;   
         W2 = "";
         for (;;)
         {
            W1 = srSYS.ReadLine();
            if (W1 == null)
            {
               break;
            }
            // Step two re-indents into cobtoc_wot.txt. Comment lines, "static void" lines, labels
            // "_x:" and "//exit" lines are written flush left.
            if (W1[0] == '/' && W1[1] == '/')
            {
               swWOT.WriteLine(W1);
               continue;
            }
            if (W1.IndexOf("static void") >= 0)
            {
               W1 = W1.TrimStart();
               swWOT.WriteLine(W1);
               continue;
            }
            WK = W1;
            WK = WK.TrimStart();
            if (WK[0] == '_' && WK.IndexOf(":") >= 0)
            {
               W1 = WK;
               swWOT.WriteLine(W1);
               continue;
            }
            if (WK[0] == 'i' && WK.IndexOf("//exit") >= 0)
            {
               W1 = WK;
               swWOT.WriteLine(W1);
               continue;
            }
            // Depth drops before a line with '}' is written and rises after a line with '{', three
            // spaces per level; a line with both keeps its own depth.
            if (W1.IndexOf("}") >= 0)
            {
               WW--;
            }
            if (WW <= 0)
            {
               WW = 0;
               W2 = "";
            }
            else
            {
               W2 = "";
               W2 = W2.PadLeft(3 * WW, ' ');
            }
            W1 = W1.TrimStart();
            W1 = W2 + W1;
            swWOT.WriteLine(W1);
            if (W1.IndexOf("{") >= 0)
            {
               WW++;
            }

         }
         swWOT.Close();
         srSYS.Close();

         //----------------------------------------
         //static void (dd)～{～} 間にコメント配置。
         srSYS = new StreamReader("cobtoc_wot.txt", Encoding.GetEncoding("Shift_JIS"));
         String[] HtxtA = new String[20000];
         int H_ix = 0;
         int zz, gg;

         String HtxtB = "";
         int WW2;
         int Ss = 0;
         int ss;
         String aa;
         Hashtable H_all = new Hashtable();
         Hashtable H_str = new Hashtable();
         Hashtable H_end = new Hashtable();

         int WWW;
         WW = 0;
         for (;;)
         {
            W1 = srSYS.ReadLine();
            if (W1 == null)
            {
               break;
            }
            WK = W1;
            WK = WK.Trim();
            // Labels "_x:" become comments in the Java output.
            if (WK.IndexOf("_") == 0 && WK.IndexOf(":") == WK.Length - 1)
            {
               W1 = "//" + W1;
            }
            if (W1.IndexOf("{") >= 0)
            {
               WW++;
            }
            if (W1.IndexOf("}") >= 0)
            {
               WW--;
               // When the depth returns to 0 inside a method, its range ends on this line.
               if (WW == 0 && HtxtB != "")
               {
                  H_str[HtxtB] = Ss;
                  H_end[HtxtB] = H_ix;
                  WW = 0;
                  HtxtB = "";
                  Ss = 0;
               }
            }
            // The name is the line without "static void", trimmed. The line's own '{' was already
            // counted above.
            if (W1.IndexOf("static void") >= 0)
            {
               Ss = H_ix;
               aa = W1.Replace("static void", "");
               aa = aa.Trim();
               HtxtB = aa;
            }
            HtxtA[H_ix] = W1;
            H_ix++;
         }  //end for(...
         srSYS.Close();
         // Each method's start is pulled back over the "//" lines right above it, so the comments
         // travel with the method.
         foreach (String KEY in H_str.Keys)
         {
            H_all[KEY] = H_str[KEY];
            WW2 = (int)H_str[KEY];
            zz = WW2 - 1;
            for (gg = zz; gg >= 0; gg--)
            {
               aa = HtxtA[gg];
               if (aa[0] != '/' || aa[1] != '/')
               {
                  break;
               }
               H_all[KEY] = gg;
            }
         }

         // Step four copies the skeleton after "^java~=" in InputFile into dd.java, inserting the
         // generated code at its markers.
         srSYS = new StreamReader(InputFile, Encoding.GetEncoding("Shift_JIS"));
         WW = 0;
         StreamWriter swSYS2 = new StreamWriter("dd.java", false, Encoding.GetEncoding("Shift_JIS"));  //Java変数
         for (;;)
         {
            W1 = srSYS.ReadLine();
            if (W1 == null)
            {
               break;
            }
            if (W1.IndexOf("^java~=") >= 0)
            {
               WW = 1;
               continue;
            }
            if (WW == 0)
            {
               continue;
            }
            // Before main, a banner and one "static String name = \"table_name\";" per Htabl entry
            // are written.
            if (W1.IndexOf("public static void main(") >= 0)
            {
               W2 = "   //===== COBOL -> JAVA =============================================start";
               swSYS2.WriteLine(W2);
               W2 = "   //main に適切な行をセットしてください。";
               swSYS2.WriteLine(W2);
               W2 = "";
               swSYS2.WriteLine(W2);
               dbFlg = 0;
               foreach (String KEY in CodeGenerator.Htabl.Keys)
               {
                  if (dbFlg == 0)
                  {
                     W2 = "      //DB テーブル名をセット";
                     swSYS2.WriteLine(W2);
                     dbFlg = 1;
                  }
                  String VAL = (String)CodeGenerator.Htabl[KEY];
                  W2 = String.Format("      static String {0} = \"table_name\"; //{1}", VAL, KEY);
                  swSYS2.WriteLine(W2);
               }
               W2 = "";
               swSYS2.WriteLine(W2);
            }
            // If tables were used, fd.UnConnect() is written before the "//end main" line.
            if (W1.IndexOf("//end main") >= 0)
            {
               dbFlg = 0;
               foreach (String KEY in CodeGenerator.Htabl.Keys)
               {
                  dbFlg = 1;
                  break;
               }
               if (dbFlg == 1)
               {
                  W2 = "      fd.UnConnect(); //-> main 最後";
                  swSYS2.WriteLine(W2);
               }
            }
            swSYS2.WriteLine(W1);

            // After the constructor line comes every generated line outside all method ranges,
            // indented three spaces.
            if (W1.IndexOf("dd_(); //Constructor") >= 0)
            {
               for (i = 0; i < H_ix; i++)
               {
                  WWW = 0;
                  foreach (String KEY in H_all.Keys)
                  {
                     Ss = (int)H_all[KEY];
                     ss = (int)H_end[KEY];
                     if (Ss <= i && i <= ss)
                     {
                        WWW = 1;
                        break;
                     }
                  }
                  if (WWW == 0)
                  {
                     W2 = "   " + HtxtA[i];
                     swSYS2.WriteLine(W2);
                  }
               }
            }

            // After "//end main" come the method lines, then the closing banner.
            if (W1.IndexOf("//end main") >= 0)
            {
               W2 = "";
               swSYS2.WriteLine(W2);
               for (i = 0; i < H_ix; i++)
               {
                  {
                     WWW = 0;
                     foreach (String KEY in H_all.Keys)
                     {
                        Ss = (int)H_all[KEY];
                        ss = (int)H_end[KEY];
                        if (Ss <= i && i <= ss)
                        {
                           WWW = 1;
                           break;
                        }
                     }
                     if (WWW == 1)
                     {
                        W2 = "   " + HtxtA[i];
                        swSYS2.WriteLine(W2);
                     }
                  }
               }
               W2 = "   //===== COBOL -> JAVA =============================================end";
               swSYS2.WriteLine(W2);
            }
         } //-------------end for

         srSYS.Close();
         swSYS2.Close();
         // Only dd.java remains; the re-indented work file and the step-one file are deleted.
         System.IO.File.Delete("cobtoc_wot.txt");
         System.IO.File.Delete(file);
      }

      public static void Fread(String kbn, int ix, ref String sx)
      {
         // Reads back the Hout line at ix. The "file" mode cannot read back and exits, and "mysql"
         // leaves sx unchanged.
         if (Out_F == "file")
         {
            Console.WriteLine("Fread ERR! " + sx);
            Environment.Exit(0);
         }
         if (Out_F == "mysql")
         {
            return;
         }
         sx = (String)Hout[ix];
      }

      public static void Frewrite(String kbn, int ix, String sx)
      {
         // Replaces the Hout line at ix, so a line emitted earlier can be completed later; the
         // mode rules match Fread.
         if (Out_F == "file")
         {
            Console.WriteLine("Frewrite ERR! " + sx);
            Environment.Exit(0);
         }
         if (Out_F == "mysql")
         {
            return;
         }
         Hout[ix] = sx;
      }

      /// <summary>
      /// Returns the index of the stored line. In "hash" mode this index is the one that Fread and
      /// Frewrite accept; other modes return 0 or 1.
      /// </summary>
      public static int Fwrite(String kbn, String kbn2, String sx)
      {
         if (Out_F == "file")
         {
            int ix = Fwrite_f(kbn, kbn2, sx);
            return ix;
         }
         if (Out_F == "hash")
         {
            int ix = Fwrite_h(kbn, kbn2, sx);
            return ix;
         }
         return 0;
      }

      public static int Fwrite_f(String kbn, String kbn2, String sx)
      {
         // The work file is opened lazily on the first write and stays open until Ftext_f closes
         // it.
         if (Out_F_open == 0)
         {
            Out_F_sw = new StreamWriter(Out_F_file, false, Encoding.GetEncoding("Shift_JIS"));
            Out_F_open = 1;
         }
         int i = 0;
         i++;
         // Quotes are escaped with a backslash and '~' becomes a space before the line is written.
         if (sx.IndexOf("\"") >= 0)
         {
            sx = sx.Replace("\"", "\\\"");
         }
         if (sx.IndexOf("~") >= 0)
         {
            sx = sx.Replace("~", " ");
         }
         Out_F_sw.Write(sx + Out_F_sw.NewLine);

         return i;
      }
      //ハッシュ版
      public static int Fwrite_h(String kbn, String kbn2, String sx)
      {
         String W1;
         W1 = sx;
         // '~' becomes a space; quotes are left as they are in this mode.
         if (sx.IndexOf("~") >= 0)
         {
            W1 = W1.Replace("~", " ");
         }
         // The stored index is returned before the count is raised. Example: with 5 lines stored,
         // the new line gets index 5 and OutputLineCount becomes 6.
         int ix = CodeGenerator.OutputLineCount;
         Hout[CodeGenerator.OutputLineCount] = W1;
         CodeGenerator.OutputLineCount++;
         return ix;
      }

      //変数が変数テーブル(HashTable)に定義されているか見る。
      //"変数名[WWW]"の形式のWWW部分を無視して見る。
      public static Boolean Hvarsh(String key, ref String val)
      {
         String yen = key;
         String A;

         // Every descriptor field is reset first, so a failed lookup leaves "" and -1 instead of
         // the previous variable's data.
         _Ocurs_set = ParentItem = _Ocurs = _Redf = PictureClause = Level = "";
         _Type = Scale = _Keta = _Offs = -1;

         String[] AA;
         // A subscripted name is cut at its first '['. Example: "tbl[i-1]" is looked up as "tbl".
         if (key.IndexOf("[") >= 0 && key.IndexOf("]") >= 0)
         {
            AA = key.Split(new char[] { '[' }, StringSplitOptions.RemoveEmptyEntries);
            yen = AA[0];
         }

         if (!Hvar.ContainsKey(yen))
         {
            return false;
         }
         val = (String)Hvar[yen];

         //「|」区切りで各フィールドに情報が入っている。
         A = val;
         // The ten '|' fields are taken in a fixed order. A descriptor with fewer fields, or a
         // non-numeric field among the last four, throws.
         AA = A.Split('|');
         Level = AA[0];
         PictureClause = AA[1];
         _Redf = AA[2];
         _Ocurs = AA[3];
         ParentItem = AA[4];
         _Ocurs_set = AA[5];
         _Offs = Convert.ToInt32(AA[6]);
         _Keta = Convert.ToInt32(AA[7]);
         Scale = Convert.ToInt32(AA[8]);
         _Type = Convert.ToInt32(AA[9]);
         return true;
      }
   }
}
