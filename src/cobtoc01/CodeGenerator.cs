/*
 * Translates COBOL procedure sentences, whose keywords are matched in lowercase, into lines of
 * C-family target source text. proc_codegen first rewrites the compound phrases of a whole
 * sentence (INITIALIZE, SIZE ERROR, EVALUATE, SEARCH, AT END and INVALID KEY clauses, EXIT
 * PERFORM) into flat token runs, using markers such as a leading '*', Elsif and end_if. It then
 * cuts the sentence at each verb and hands each piece to meirei_codegen, which picks a proc_
 * handler by the verb code from VerbTables.Hyop_srh. Many handlers write through
 * CobolTranslator.Fwrite to w01 when kbn is 0 and into ConditionBuffer otherwise. They share
 * static state: IfDepth and else_dep for braces and indentation, the Utn stack of pending loop
 * closings, the Srch table of SEARCH loop headers, and the RoutineNames and Hpthru tables of
 * PERFORM targets. Once every line is in CobolTranslator.Hout, perform_func_set turns each
 * registered PERFORM range into a static method written to Hout3.
 */
using System;

namespace cobtoc01 {
 public static partial class CodeGenerator {

  /// <summary>
  /// Largest token count accepted for one sentence; proc_codegen stops the process above it, and
  /// proc_readZ, size_error and srh_con size their per-token arrays with it.
  /// </summary>
  public static int MaxTokens=1000;
  /// <summary>
  /// Number of CobolTranslator.Hout lines; perform_addr scans label lines below it and uses
  /// OutputLineCount-1 as the end of a range that runs to the last line.
  /// </summary>
  public static int OutputLineCount;

  /// <summary>
  /// Capacity of the fixed tables below; static initializers run in textual order, so the arrays
  /// are created with this value, and changing it later does not resize them.
  /// </summary>
  static public int TableCapacity=500;
  /// <summary>
  /// PERFORM target names with the '_' prefix, indexed by Rtn_idx; slot 0 stays unused because
  /// perf_sub_name advances Rtn_idx before storing.
  /// </summary>
  static public string[] RoutineNames = new string[TableCapacity];
  /// <summary>
  /// THRU end name for the routine in the same slot, stored by perf_sub_name with kbn 1 before the
  /// start name of the same PERFORM is stored.
  /// </summary>
  static public string[] ThruEndNames = new string[TableCapacity];
  /// <summary>
  /// Index of the most recently registered PERFORM routine and the upper bound of the 1-based loops
  /// in perform_func_set and perform_addr.
  /// </summary>
  static private int Rtn_idx = 0;
  /// <summary>
  /// Routine index to "start" or "start:thruEnd" label names, read by perform_addr to locate the
  /// range lines.
  /// </summary>
  static private System.Collections.Hashtable Hpthru =
   new System.Collections.Hashtable();
  /// <summary>
  /// Routine index to "*" for slots to skip: duplicates of an earlier Hpthru value, slots with no
  /// Hpthru entry, and ranges already written by perform_func_new.
  /// </summary>
  static private System.Collections.Hashtable Hzthru =
   new System.Collections.Hashtable();
  /// <summary>
  /// Routine index to "firstLine:lastLine" within CobolTranslator.Hout, filled by perform_addr and
  /// split again by perform_func_set.
  /// </summary>
  static private System.Collections.Hashtable Hpaddr =
   new System.Collections.Hashtable();
  /// <summary>
  /// Records, in both directions, pairs of routine indexes whose line ranges nest or share a last
  /// line.
  /// </summary>
  static private System.Collections.Hashtable Hxaddr =
   new System.Collections.Hashtable();

  /// <summary>
  /// Indexed file name to the generated table name passed as the last fd.Open argument; a file
  /// opened again reuses the name it got first.
  /// </summary>
  public static System.Collections.Hashtable Htabl =
   new System.Collections.Hashtable();
  /// <summary>
  /// Counter behind the _TABLnn names; open_set increments it before formatting, so the first name
  /// is _TABL01.
  /// </summary>
  static private int Tabl_ix = 0;

  public static string[] Para = new string[TableCapacity];
  public static int[] Pa_ichi = new int[TableCapacity];
  public static int[] ParagraphKinds = new int[TableCapacity];
  public static int Pa_idx = 0;


  /// <summary>
  /// Routine index to the value Fwrite returned for the statement that called that routine.
  /// </summary>
  static private int[] Pef = new int[TableCapacity];

  /// <summary>
  /// Stack of closing text for loops whose body follows in later statements; entries are pushed
  /// with ++Utn_idx, so slot 0 is never written, and proc_end_perform writes and pops the top one.
  /// </summary>
  static private string[] Utn = new string[TableCapacity];
  static private int Utn_idx = 0;

  /// <summary>
  /// SEARCH loop headers built by proc_searchB, numbered from 0 within one srh_con call;
  /// proc_search writes the entry named by an idx= token.
  /// </summary>
  static private string[] Srch = new string[TableCapacity];
  static private int Srch_idx;
  /// <summary>
  /// Suffix for the _lnNN and ChkNN names in generated INSPECT code; raised after each INSPECT so
  /// later statements declare new names.
  /// </summary>
  static private int Insp_idx = 0;

  /// <summary>
  /// Indentation strings rebuilt by if_depxx from IfDepth: level 0 holds 2*IfDepth spaces and each
  /// later level two more; proc_perform also sets levels 0 and 1 through if_depth.
  /// </summary>
  public static string IndentLevel0; //if用 インデント変数
  public static string IndentLevel1;
  public static string IndentLevel2;
  public static string IndentLevel3;
  /// <summary>
  /// Words of class and sign conditions met in proc_if, appended to the generated condition as a
  /// trailing comment.
  /// </summary>
  public static string IfDescription;


  /// <summary>
  /// Current IF nesting depth, read for indentation; proc_codegen puts it back to 0 after the last
  /// statement of a sentence.
  /// </summary>
  public static int IfDepth;//if入れ子深さ
  /// <summary>
  /// 1 after proc_else has opened an else block, so a following ELSE first closes that branch;
  /// proc_if, proc_end_if and proc_codegen clear it.
  /// </summary>
  public static int else_dep;//else フラグ

  /// <summary>
  /// PERFORM registration state: 1 asks perf_sub_name to open a new RoutineNames slot, which sets
  /// it to 2; proc_perform writes a loop's closing text inline when it is 2 and pushes it on Utn
  /// otherwise.
  /// </summary>
  static private int Tetu;
  /// <summary>
  /// Numbers the p{n}_idx counters of generated TIMES loops so each loop gets its own variable.
  /// </summary>
  static private int Perf_idx;
  /// <summary>
  /// Numbers the Do_sw{n} first-pass flags of test-after VARYING loops.
  /// </summary>
  static private int Do_Sw_ix;

  /// <summary>
  /// Cleared by meirei_codegen for every statement dispatched with kbn 0.
  /// </summary>
  public static string OutputBuffer;
  /// <summary>
  /// Receives generated text instead of Fwrite when a handler runs with a kbn other than 0; proc_if
  /// with kbn 2 leaves only the parenthesised condition here for PERFORM UNTIL and VARYING.
  /// </summary>
  public static string ConditionBuffer;
  /// <summary>
  /// Holds the rest of the sentence after each verb split in proc_codegen.
  /// </summary>
  public static string Codegen; //デバッグ用　１行表示
  /// <summary>
  /// Translates one sentence. It flags every verb code present and returns at once when there is
  /// none. It lets the whole-sentence rewriters run for the codes found, then repeatedly cuts the
  /// text before its second verb. For "move a to b add 1 to c" the first pass sends "move a to b"
  /// with the code of move and keeps "add 1 to c". The next pass finds only one verb, so the loop
  /// ends and that remainder is sent after it.
  /// </summary>
  static public void proc_codegen(int kb, string sx) {
   // Flag array indexed by Hyop_srh codes, so those codes must stay below 150.
   int NKL=150; //４辞書の合計分
   int[] wk_kd= new int[NKL];

   int ix;
   int ixi;
   int ddy=0;
   // Drops the filler words is and on; the surrounding spaces in the pattern keep longer words
   // that contain them intact.
   sx=sx.Replace(" is "," "); 
   sx=sx.Replace(" on "," ");
   string[] spx;
   spx=sx.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   ddy=spx.Length;
   // Exits the process with code 0 when a sentence has more than MaxTokens tokens.
   if(ddy>MaxTokens) {
    System.Console.WriteLine("proc_codegen "+
     "一文が大きすぎます！。文を分けてください！ "+sx);
     System.Environment.Exit(0);
   }
/*辞書検索*/
   int y=0;
   int x=0;
   for(ix=0;ix<ddy;ix++) {
    x=VerbTables.Hyop_srh(spx[ix]);
    if(x>0) {
     wk_kd[x]=1;
     y=1;
    } //if
   } //for
   // A sentence with no known verb produces no output.
   if(y==0) {
    return;
   }

   /*INITIALIZE*/
   if(wk_kd[16]>0) {
    // Code 16 (INITIALIZE) is rewritten into MOVE statements before the split, so each MOVE is
    // dispatched on its own.
    proc_initialize_move(ref sx);
   }
   /*SIZE ERROR*/
   if(wk_kd[80]>0 && wk_kd[81]>0 ) {
    // Runs only when codes 80 and 81 both occur; size_error rewrites the SIZE ERROR clauses into
    // if/Elsif/end_if tokens and stars the arithmetic verb they belong to.
    size_error(ref sx);
   }

   // Code 12 rewrites EVALUATE blocks and code 27 SEARCH blocks into if/Elsif/end_if token runs
   // through srh_con.
   if(wk_kd[12]>0) {
    srh_con(1,ref sx);
   }
   if(wk_kd[27]>0) {
    srh_con(2,ref sx);
   }
   // Any of these file verbs makes proc_readZ turn their AT END and INVALID KEY clauses into
   // explicit if/end_if tokens.
   if(wk_kd[23]>0||wk_kd[35]>0||wk_kd[26]>0||wk_kd[9]>0||wk_kd[30]>0) {
    proc_readZ(0,ref sx);
   }
   /*EXIT PERFORM*/
   proc_exit_perform(0,ref sx);

   else_dep=0;
   Codegen="";
   int kwd=99;
   // Each pass re-splits the remaining text and records the code of the first token only when it
   // is a verb below 80; otherwise kwd stays 99, which meirei_codegen ignores. The pass also notes
   // the index of the second verb below 80, while codes 80 and above never start a new statement.
   for(;;) {
    sx=sx.TrimStart();
    spx=sx.Split(new char[] {' '},
     System.StringSplitOptions.RemoveEmptyEntries); //ブランク・トリム
    ddy=spx.Length;

    x=ixi=0;
    kwd=99;
    for(ix=0;ix<ddy;ix++) {
     int ky=VerbTables.Hyop_srh(spx[ix]);
     if(ky>0&&ky<80&&ix==0) {
      kwd=ky;
     }
     if(ky>0&&ky<80) {
      x++;
      if(x==2) {//次の演算動詞
       ixi=ix;
      }
     }
    }
    if(x<=1) {
     break;
    }
    // The tokens before the second verb form one statement; the remainder becomes the sentence for
    // the next pass.
    string spw1=String.Join(" ",spx,0,ixi);
    meirei_codegen(kb,spw1,kwd);
    string spw2=String.Join(" ",spx,ixi,ddy-ixi);
    Codegen=spw2;
    sx=spw2;

   }//for
   // After the loop x is 0 or 1; the remaining text is dispatched only when it still holds one
   // verb.
   if(x==1) {
    meirei_codegen(kb,sx,kwd);
    // After the final statement the PERFORM stack index and the IF depth go back to 0, so neither
    // carries into the next sentence.
    if(Utn_idx>0) {
     Utn_idx=0;
    }
    if(IfDepth>0) {
     IfDepth=0;
     else_dep=0; //入れ子問題
    }
    while(Utn_idx>0) {
     meirei_codegen(kb,"end_perform",47);
    }
    while(IfDepth>0) {
     meirei_codegen(kb,"end_if",46);
    }
   }


  }


  /// <summary>
  /// Dispatch on verb code. Codes 36 to 40 are the starred add, compute, divide, multiply and
  /// subtract forms left by size_error; they reach the same handlers with mn, so those handlers can
  /// add the SIZE ERROR flag. Unknown codes emit nothing.
  /// </summary>
  static private void meirei_codegen(int kbn,string ss,int mn) {
   if(kbn==0) {
    OutputBuffer="";
   }
   switch(mn) {
    case 1: proc_accept(kbn,ss);break;
    case 2: proc_add(mn,kbn,ss);break;
    case 6: proc_close(kbn,ss);break;
    case 7: proc_compute(mn,kbn,ss);break;
    case 9: proc_delete(kbn,ss);break;
    case 10: proc_display(kbn,ss);break;
    case 11: proc_divide(mn,kbn,ss);break;
    case 12: proc_evaluate(kbn,ref ss);break;
    case 14: proc_go(kbn,ss);break;
    case 15: proc_if(kbn,ss);break;
    case 17: proc_inspect(kbn,ss);break;
    case 19: proc_move(kbn,ss);break;
    case 20: proc_multiply(mn,kbn,ss);break;
    case 21: proc_open(kbn,ss);break;
    case 22: proc_perform(kbn,ss);break;
    case 23: proc_read(kbn,ss);break;
    case 26: proc_rewrite(kbn,ss);break;
    case 28: proc_set(kbn,ss);break;
    case 30: proc_start(kbn,ss);break;
    case 31: proc_stop(kbn,ss);break;
    case 33: proc_subtract(mn,kbn,ss);break;
    case 35: proc_write(kbn,ss);break;
    case 36: proc_add(mn,kbn,ss);break; //[add]
    case 37: proc_compute(mn,kbn,ss);break; //[compute]
    case 38: proc_divide(mn,kbn,ss);break; //[divide]
    case 39: proc_multiply(mn,kbn,ss);break; //[multiply]
    case 40: proc_subtract(mn,kbn,ss);break; //[subtract]
    case 45: proc_else(kbn,ss);break;
    case 46: proc_end_if(kbn,ss);break;
    case 47: proc_end_perform(kbn,ss);break;
    case 48: proc_if(kbn,ss);break;
    case 52: proc_next(kbn,ss);break;
    case 53: proc_last(kbn,ss);break;
    case 57: proc_elsif(kbn,ss);break;  /**elsif*/
    case 63: proc_search(kbn,ss);break; /*other_stc*/
    default: break;

   } //switch
  }



  /// <summary>
  /// Emits the same exit call for any STOP statement and ignores its operands.
  /// </summary>
  static private void proc_stop(int kbn,string ss) {
//  STOP RUN
   string sw1=IndentLevel1+"System.exit(1); //STOP RUN\r\n";
   CobolTranslator.Fwrite("w01","",sw1);
  }
  /// <summary>
  /// START applies only to indexed files (keys of CobolTranslator.Hsele2); any other file ends the
  /// process.
  /// </summary>
  static private void proc_start(int kbn,string ss) {
//   ISAM_CB 索引ファイルのSTART演算に変換する
   string ssw="";
//  START fil-5 KEY >= ky-key0
   string[] spx=ss.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
   string sfil=spx[1];
   if(!CobolTranslator.Hsele2.ContainsKey(sfil)) {
    System.Console.WriteLine("proc_start ERR! 順ファイルSTARTなし "+ss);
    System.Environment.Exit(0);
   }

   // With a KEY phrase the operator is token 3 and the key token 4, so "start f1 key >= k0" yields
   // _Inv=fd.StartI("f1",">=","k0"); without one the call gets "=" and an empty key.
   if(ss.IndexOf(" key ")>=0) {
    string sky=spx[3];
    string kwd=spx[4];
    ssw=String.Format("{0}_Inv=fd.StartI(\"{1}\",\"{2}\",\"{3}\");\r\n",
     IndentLevel1,sfil,sky,kwd);
   } else { //代表キー
    ssw=String.Format("{0}_Inv=fd.StartI(\"{1}\",\"{2}\",\"{3}\");\r\n"
     ,IndentLevel1,sfil,"=","");
   }
   CobolTranslator.Fwrite("w01","",ssw);
  }
  /// <summary>
  /// DELETE is generated only for indexed files; the file name is token 1.
  /// </summary>
  static private void proc_delete(int kbn,string ss) {
   string ssw="";
   string[] spx=ss.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
   string sfil=spx[1];
   if(CobolTranslator.Hsele2.ContainsKey(sfil)) {
    ssw=String.Format("{0}_Inv=fd.DeleteI(\"{1}\");\r\n",
     IndentLevel0,sfil);
   }
   else {
    System.Console.WriteLine("proc_delete ERR! 順ファイルはDELETEなし "+ss);
    System.Environment.Exit(0);
   }
   CobolTranslator.Fwrite("w01","",ssw);
  }
  /// <summary>
  /// REWRITE names a record, so the file is found by scanning CobolTranslator.Hsele for the value
  /// whose first '|' field is that record; with Hsele["f1"] holding "rec1|..." the record rec1 maps
  /// to f1.
  /// </summary>
  static private void proc_rewrite(int kbn,string ss) {
   string ssw="";
   string fnm="";
   string sw;
//  REWRITE rec1-q999 
   string[] spx=ss.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
   string sfile=spx[1];
   foreach(string sz0 in CobolTranslator.Hsele.Keys) {
    sw=(string)CobolTranslator.Hsele[sz0];
    string[] spz=sw.Split(new char[] {'|'},
     System.StringSplitOptions.RemoveEmptyEntries); // あいまい一意名
    if(sfile==spz[0]) {
     fnm=sz0;
     break;
    }
   }
   // Ends the process when no file owns the record, and again below when the owning file is not
   // indexed.
   if(fnm=="") {
    System.Console.WriteLine("proc_rewrite ERR! ファイルなし？ "+ss);
    System.Environment.Exit(0);
   }
   if(CobolTranslator.Hsele2.ContainsKey(fnm)) {
    ssw=String.Format("{0}_Inv=fd.RewriteI(\"{1}\",\"{2}\");\r\n",
     IndentLevel0,fnm,sfile);
   }
   else {
    System.Console.WriteLine("proc_rewrite ERR! 順ファイルはREWRITEなし "+ss);
    System.Environment.Exit(0);
   }

   CobolTranslator.Fwrite("w01","",ssw);
  }
  /// <summary>
  /// WRITE finds the owning file as proc_rewrite does; indexed files get WriteI with its status in
  /// _Inv, sequential files get WriteS without one.
  /// </summary>
  static private void proc_write(int kbn,string ss) {
   string ssw="";
   string fnm="";
   string sw;
//  WRITE rec1-q888 
   string[] spx=ss.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
   string sfile=spx[1];
   foreach(string sz0 in CobolTranslator.Hsele.Keys) {
    sw=(string)CobolTranslator.Hsele[sz0];
    string[] spz=sw.Split(new char[] {'|'},
     System.StringSplitOptions.RemoveEmptyEntries); // あいまい一意名
    if(sfile==spz[0]) {
     fnm=sz0;
     break;
    }
   }
   if(fnm=="") {
    System.Console.WriteLine("proc_write ERR! ファイルなし？ "+ss);
    System.Environment.Exit(0);
   }

   if(CobolTranslator.Hsele2.ContainsKey(fnm)) {
    ssw=String.Format("{0}_Inv=fd.WriteI(\"{1}\",\"{2}\");\r\n",
     IndentLevel0,fnm,sfile);
   }
   else { //順ファイル
    ssw=String.Format("{0}fd.WriteS(\"{1}\",\"{2}\");\r\n",
     IndentLevel0,fnm,sfile);
   }

   CobolTranslator.Fwrite("w01","",ssw);
  }
  /// <summary>
  /// READ: " next" anywhere selects the next-record form, and " key " takes token 3 as the key
  /// name, as in "read f1 key k1". The file in token 1 decides between Read_I for indexed files and
  /// Read_S for sequential ones.
  /// </summary>
  static private void proc_read(int kbn,string ss) {
   string ssw="";
   string fnm="";
   string kwd="";
   int sv=0;
   if(ss.IndexOf(" next")>=0) {
    kwd="next";
   }
   if(ss.IndexOf(" key ")>=0) {
    sv=1;
   }
//  READ fil-q333 [NEXT] key ky1-q090
   string[] spx=ss.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
   string sfile=spx[1];
   if(sv==1) {
    fnm=spx[3];
   }
   if(CobolTranslator.Hsele2.ContainsKey(sfile)) { // ISAM_CB
    ssw=String.Format("{0}Read_I(\"{1}\",\"{2}\",\"{3}\");\r\n",
     IndentLevel0,sfile,kwd,fnm);
   }
   else { //順ファイル
    ssw=String.Format("{0}Read_S(\"{1}\");\r\n",IndentLevel0,sfile);
   }

   CobolTranslator.Fwrite("w01","",ssw);
  }


  /// <summary>
  /// OPEN may list several modes, each followed by files, so "open input a b output c" calls
  /// open_set for (input,a), (input,b) and (output,c). After the first file of a mode only names
  /// found in CobolTranslator.Hsele are taken, and the inner scan stops at the next mode word.
  /// </summary>
  static private void proc_open(int kbn,string ss) {
   /**open_ext runt_cobol**/
   string imod="",fnm="";
   ss=ss.Trim();
   // i-o is rewritten to i_o before splitting so that the mode compares as one token.
   ss=ss.Replace(" i-o "," i_o ");
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   int idx=spx.Length;

   for(int ix=0;ix<idx;ix++) {
    if(spx[ix]=="input"
     ||spx[ix]=="output"||spx[ix]=="i_o"||spx[ix]=="extend") {
     fnm=spx[ix+1];
     imod=spx[ix];
     open_set(imod,fnm);
     for(int iy=ix+2;iy<idx;iy++) {
      if(spx[iy]=="input"
       ||spx[iy]=="output"||spx[iy]=="i_o"||spx[iy]=="extend") {
       break;
      }
      if(CobolTranslator.Hsele.ContainsKey(spx[iy])) {
       fnm=spx[iy];
       open_set(imod,fnm);
      }
     }
    }
   }
  }

  /// <summary>
  /// Writes the open code for one file and maps the mode word to in, out, io or ext; a name missing
  /// from Hsele ends the process.
  /// </summary>
  static private void open_set(string mod,string fil) {
   string imod="",fnm="",sw;
   if(mod=="input"){imod="in";}
   if(mod=="output"){imod="out";}
   if(mod=="i-o"){imod="io";}
   if(mod=="i_o"){imod="io";}
   if(mod=="extend"){imod="ext";}
   if(!CobolTranslator.Hsele.ContainsKey(fil)) {
    System.Console.WriteLine("open_set SELECT FILE にない？ "+fil);
    System.Environment.Exit(0);
   }
   // Indexed files: EXTEND ends the process, and the table argument comes from Htabl or from a new
   // _TABLnn entry.
   if(CobolTranslator.Hsele2.ContainsKey(fil)) {
    if(imod=="ext") {
     System.Console.WriteLine("proc_open ERR! 索引ファイル EXTEND？ "+fil);
     System.Environment.Exit(0);
    }
    string sw_key="";
    string tbl;
    if(Htabl.ContainsKey(fil)) {
     sw_key=(string)Htabl[fil];
    }
    else {
     Tabl_ix++;
     tbl=String.Format("_TABL{0:D2}", Tabl_ix);
     Htabl[fil]=sw_key=tbl;
    }
    sw=String.Format("{0}fd.Open(\"{1}\",\"{2}\",{3});\r\n",
     IndentLevel0,imod,fil,sw_key);
    fnm+= sw;
    CobolTranslator.Fwrite("w01","",fnm);
    return;
   } //Hsele2 if

   // A sequential file in i-o mode only gets a message; imod stays "io" and takes the input branch
   // below.
   if(imod=="io") {
    System.Console.WriteLine(
     "proc_open ER! 順ファイル I-O モード処理できません！ＩＮＰＵＴとします。 "+
     fil+" "+imod);

   }
   if(imod=="in"|| imod=="io") {
    // Declares infile before the Open call; the four backslashes in this literal emit two in the
    // generated source, which its string literal reads as one.
    sw=String.Format("{0}String infile=\"c:\\\\xxxx\\\\{1}.txt\"; //open input\r\n",IndentLevel0,fil);
    fnm+=sw;

    sw=String.Format("{0}fd.Open(\"{1}\",\"{2}\",{3});\r\n",IndentLevel0,imod,fil,"infile");
    fnm+=sw;
   }

   if(imod=="out"||imod=="ext") {
    sw=String.Format("{0}String outfile=\"c:\\\\xxxx\\\\{1}.txt\"; //open output\r\n",IndentLevel0,fil);
    fnm+=sw;
    sw=String.Format("{0}fd.Open(\"{1}\",\"{2}\",{3});\r\n",IndentLevel0,imod,fil,"outfile");
    fnm+=sw;
   }
   CobolTranslator.Fwrite("w01","",fnm);
  }


  /// <summary>
  /// Every token after CLOSE that is a file in CobolTranslator.Hsele gets its own fd.Close line;
  /// WITH and LOCK are removed first and other tokens are ignored.
  /// </summary>
  static private void proc_close(int kbn,string ss) {
   /**close_ext runt_cobol**/
   string fil,sv;
   ss=ss.Trim();
   ss=ss.Replace(" with "," ");
   ss=ss.Replace(" lock "," ");
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   int idx=spx.Length;
   for(int ix=1;ix<idx;ix++) {
    if(CobolTranslator.Hsele.ContainsKey(spx[ix])) {
     fil=spx[ix];
     sv=String.Format("{0}fd.Close(\"{1}\");\r\n",IndentLevel0,fil);
     CobolTranslator.Fwrite("w01","",sv);
    }
   }//for
  }

  /// <summary>
  /// Rewrites the AT END and INVALID KEY clauses of file verbs into if/end_if tokens. Phrases are
  /// first shortened to single tokens: end, n^end, invalid, n^invalid and comparison operators. The
  /// do-while then handles one innermost verb per pass until no opener token is left. Finally the
  /// asterisks that mark handled verbs are stripped.
  /// </summary>
  static private void proc_readZ(int kbn,ref string ss) {
   int ix;
   int spi2=0;
   int[] sp3=new int[MaxTokens];
   int NKOMOKU=150;
   int[] wkdp=new int[NKOMOKU];
   int[] kmp=new int[NKOMOKU];
   int kbn2=0;

/* 自動END-READ,自動END-SEARCH code */
/* 自動 END_IF */
   string sx=ss;

   string[] sp2=sx.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   string wkbf=String.Join(" ",sp2);
   wkbf=wkbf.Replace(" record "," "); 
   // Order matters here. "not at end" first becomes "not end" on this line and "n^end" on the
   // next; "not invalid key" goes the same way through "not invalid". "greater or equal" must
   // become >= before equal and greater are replaced on their own.
   wkbf=wkbf.Replace("at end","end");
   wkbf=wkbf.Replace("not end","n^end");
   wkbf=wkbf.Replace("invalid key","invalid");
   wkbf=wkbf.Replace("not invalid","n^invalid");
   wkbf=wkbf.Replace("equal to","equal");
   wkbf=wkbf.Replace("greater than","greater");
   wkbf=wkbf.Replace("not less than","not less");
   wkbf=wkbf.Replace("greater or equal",">=");
   wkbf=wkbf.Replace("equal","=");
   wkbf=wkbf.Replace("greater",">");
   wkbf=wkbf.Replace("not <",">=");
   wkbf=wkbf.Replace("not less",">=");


   // Each pass rescans the Hread_srh codes and rewrites at most one I/O verb, one with no other
   // opener after it. The loop repeats while any token still carries an opener code from 1 to 5.
   do {
    sp2=wkbf.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
    spi2=sp2.Length;
    for(ix=0;ix<MaxTokens;ix++) {
     sp3[ix]=0;
    }
    for(ix=0;ix<NKOMOKU;ix++) {
     wkdp[ix]=kmp[ix]=0;
    }
    int px=0;
    for(ix=0;ix<spi2;ix++) {
     px=VerbTables.Hread_srh(sp2[ix]);
     if(px>0) {
      sp3[ix]=px;
      kmp[px]=ix;
      wkdp[px]++;
     }
    }

    for(ix=0;ix<spi2;ix++) {
     int spix=-1;
     int spiy=-1;
     if(sp3[ix]>0&&sp3[ix]<6) { //read,accept,invalid,at end,not invalid,not at end
      spix=ix;
      // Looks ahead from the verb: another opener before its terminator means this verb is not
      // innermost, so it is left for a later pass. A terminator has the opener's code plus 10.
      for(int sz=ix+1;sz<spi2;sz++) {
       if(sp3[sz]>0&&sp3[sz]<6) {
        spix=-1;
        break;
       }
       if(sp3[sz]>10 && (sp3[ix]+10)==sp3[sz]) {//at end,not at end
        spiy=sz;
        break;
       }
      }//for
      if(spix>=0) {
       // With no terminator the clause runs to the last token.
       if(spiy<0) {
        spiy=spi2-1;
       }
       if(spix>=0 && spiy<0) {
        sp2[spix]="*"+sp2[spix]; //セミコロン付き
       } else { //spiy>=0
        // tuika records whether an if was opened; each later clause closes the previous one with
        // end_if first. "read f end move 1 to e n^end add 1 to c end_read" becomes "*read f if
        // (_End) move 1 to e end_if if (!_End) add 1 to c end_read end_if".
        int tuika=0; //if文追加フラグ
        for(int dx=spix;dx<=spiy;dx++) {
         if(sp2[dx]=="end") {
          if(tuika==0) {
           sp2[dx]="if (_End)";
           tuika=1;
          } else {
           sp2[dx]="end_if if (_End)";
          }
         } 
         else if(sp2[dx]=="n^end") {
          if(tuika==0) {
           sp2[dx]="if (!_End)";
           tuika=1;
          } else {
           sp2[dx]="end_if if (!_End)";
          }
         }
         else if(sp2[dx]=="invalid") {
          if(tuika==0) {
           sp2[dx]="if (_Inv)";
           tuika=1;
          } else {
           sp2[dx]="end_if if (_Inv)";
          }
         }
         else if(sp2[dx]=="n^invalid") {
          if(tuika==0) {
           sp2[dx]="if (!_Inv)";
           tuika=1;
          } else {
           sp2[dx]="end_if if (!_Inv)";
          }
         }
        }
        // The star marks the verb as handled; the stars are removed after the loop.
        sp2[spix]="*"+sp2[spix]; //セミコロン付き
        // Without any clause nothing more is added for this verb.
        if(tuika!=1) { //書き出しなし
         break; //エラー
        }
        // end_if closes the last clause after the terminator, or after the last token when there
        // is none.
        sp2[spiy]=sp2[spiy]+" end_if ";
        break;
       }
      } //spix>=0
     } //sp3[ix]
    }//for

    kbn2=0;
    for(ix=0;ix<spi2;ix++) {
     if(sp3[ix]>0&&sp3[ix]<6) {
      kbn2=1;
      break;
     }
    }
    wkbf=String.Join(" ",sp2);
   } while(kbn2!=0);

   sp2=wkbf.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
   spi2=sp2.Length;
   for(ix=0;ix<spi2;ix++) {
    // Removes the asterisks from every token that starts with one, including the handled-verb
    // marks.
    if(sp2[ix][0]=='*') {
     sp2[ix]=sp2[ix].Replace("*","");
    }
   }
   ss=String.Join(" ",sp2);
  }

  /// <summary>
  /// TALLYING is checked before REPLACING; an INSPECT with neither emits nothing.
  /// </summary>
  static private void proc_inspect(int kbn,string ss) {
   if(ss.IndexOf("tallying")>=0) {
    proc_inspect_tallying(kbn,ss);
    return;
   }
   if(ss.IndexOf("replacing")>=0) {
    proc_inspect_replacing(kbn,ss);
    return;
   }
  }
  /// <summary>
  /// The generated call passes the counter through _Ix[0], which is set before the call and copied
  /// back after it; argument 6 (Insp_idx) selects this statement's ChkNN array.
  /// </summary>
  static private void tallying_set(ref string sx,string str,string cnts,string alc,
   string alcs,string bef,string aft) {
   sx=String.Format("_Ix[0]={1}; fd.Inspect_tallying({0},_Ix,Chk{6:D2},{2},{3},{4},{5}); {1}=_Ix[0];\r\n"
    ,str,cnts,alc,alcs,bef,aft,Insp_idx);
  }
  /// <summary>
  /// INSPECT TALLYING: initial and commas are dropped, and token 1 is the subject, which Hvarsh
  /// must know or the process ends. The code declares _lnNN as the subject length and a zeroed
  /// ChkNN array of that length, then emits one tallying_set call per ALL, LEADING or CHARACTERS
  /// phrase. Everything goes out in one write.
  /// </summary>
  static private void proc_inspect_tallying(int kbn,string ss) {
   string z="";
   string cnt;
   int ix=0;
   int iy;
   string sx;
   string w_cnt,w_alc,w_alcs,w_bef,w_aft;
   string wkbf=z;
   w_cnt=z;
   int ppi=0;
   ss=ss.Replace("initial"," ");
   ss=ss.Replace(","," ");
   string[] spx;
   bool kbn2;
   string sir;
   spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   wkbf=String.Join(" ",spx);
   string[] dp1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   ppi=dp1.Length;
   sir=dp1[1];
   kbn2=CobolTranslator.Hvarsh(sir,ref wkbf);
   if(!kbn2) {
    System.Console.WriteLine("proc_inspect_tallying ERR! 一意名１なし "+ss);
    System.Environment.Exit(0);
   }

   wkbf=String.Format("int _ln{0:D2}={1}.length();\r\n",Insp_idx,sir);
   // ^ and ~ stand in for braces and are swapped afterwards, because literal braces in a
   // String.Format pattern would be read as placeholders.
   sx=String.Format("int [] Chk{0:D2}=new int[_ln{0:D2}]; for (int i=0;i<_ln{0:D2};i++)^ Chk{0:D2}[i]=0; ~\r\n",Insp_idx);
   sx=sx.Replace("^","{");
   sx=sx.Replace("~","}");
   wkbf+=sx;
   w_cnt=wkbf;
   // Each "for" starts a group whose counter is the token before it; the group's phrases run up to
   // the next "for".
   for(iy=0;iy<ppi;iy++) {
    if(dp1[iy]=="for") {
     cnt=dp1[iy-1];
     w_alc=w_alcs=w_bef=w_aft="";
     w_bef="\"\"";
     w_aft="\"\"";
     for(ix=iy+1;ix<ppi;ix++) {
      if(dp1[ix]=="for") {
       break;
      }
      // ALL: the pattern is the next token, and BEFORE and AFTER may follow in either order, each
      // with its operand. For all "a" before "x" the before operand is "x" and after keeps its
      // empty-literal default.
      if(dp1[ix]=="all") { //all
       w_alc="\"a\"";
       w_alcs=dp1[ix+1];
       if(ix+3<ppi&&dp1[ix+2]=="before") {
        w_bef=dp1[ix+3];
        if(ix+5<ppi&&dp1[ix+4]=="after") {
         w_aft=dp1[ix+5];
        }
       }
       if(ix+3<ppi&&dp1[ix+2]=="after") {
        w_aft=dp1[ix+3];
        if(ix+5<ppi&&dp1[ix+4]=="before") {
         w_bef=dp1[ix+5];
        }
       }
       tallying_set(ref wkbf,sir,cnt,w_alc,w_alcs,w_bef,w_aft);
       w_cnt+=wkbf;
       continue;
      }
      if(dp1[ix]=="leading") { //leading
       w_alc="\"l\"";
       w_alcs=dp1[ix+1];
       if(ix+3<ppi&&dp1[ix+2]=="before") {
        w_bef=dp1[ix+3];
        if(ix+5<ppi&&dp1[ix+4]=="after") {
         w_aft=dp1[ix+5];
        }
       }
       if(ix+3<ppi&&dp1[ix+2]=="after") {
        w_aft=dp1[ix+3];
        if(ix+5<ppi&&dp1[ix+4]=="before") {
         w_bef=dp1[ix+5];
        }
       }
       tallying_set(ref wkbf,sir,cnt,w_alc,w_alcs,w_bef,w_aft);
       w_cnt+=wkbf;
       continue;
      }
      // CHARACTERS has no pattern token, so its optional BEFORE and AFTER sit one token earlier
      // and the pattern argument is "*".
      if(dp1[ix]=="characters") { //characters
       w_alc="\"c\"";
       w_alcs="\"*\"";
       if(ix+2<ppi&&dp1[ix+1]=="before") {
        w_bef=dp1[ix+2];
        if(ix+4<ppi&&dp1[ix+3]=="after") {
         w_aft=dp1[ix+4];
        }
       }
       if(ix+2<ppi&&dp1[ix+1]=="after") {
        w_aft=dp1[ix+2];
        if(ix+4<ppi&&dp1[ix+3]=="before") {
         w_bef=dp1[ix+4];
        }
       }
       tallying_set(ref wkbf,sir,cnt,w_alc,w_alcs,w_bef,w_aft);
       w_cnt+=wkbf;
       continue;
      }
     }//for
     continue;
    }// for文の始まり
   }//for
   // All declarations and calls go out in one write; Insp_idx then moves on for the next INSPECT.
   CobolTranslator.Fwrite("w01","",w_cnt);
   Insp_idx++;
  }

  /// <summary>
  /// The target goes into _Sx[0] before the call and is copied back after it.
  /// </summary>
  static private void replacing_set(ref string sx,string str,
   string alc,string alcs,string bys,string bef,string aft) {
   sx=String.Format("_Sx[0]={0}; fd.Inspect_replacing(_Sx,Chk{6:D2},{1},{2},{3},{4},{5}); {0}=_Sx[0];\r\n"
    ,str,alc,alcs,bys,bef,aft,Insp_idx);
  }
  /// <summary>
  /// INSPECT REPLACING makes the same subject check and _lnNN/ChkNN declarations as tallying, and
  /// also sets fd.Insp_rep to the subject. Each ALL, LEADING or FIRST phrase gives one call per
  /// pattern BY replacement pair under that mode. CHARACTERS BY gives one call with pattern "*".
  /// </summary>
  static private void proc_inspect_replacing(int kbn,string ss) {
   string z="";
   int ix=0;
   int iy;
   string sx;
   string w_alc="",w_alcs,w_bys,w_bef,w_aft,w_rep;
   string wkbf=z;
   w_bys=z;
   int ppi=0;
   ss=ss.Replace("initial"," ");
   ss=ss.Replace(","," ");
   string[] spx;
   bool kbn2;
   string sir;
   spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   wkbf=String.Join(" ",spx);
   string[] dp1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   ppi=dp1.Length;
   sir=dp1[1];
   kbn2=CobolTranslator.Hvarsh(sir,ref wkbf);
   if(!kbn2) {
    System.Console.WriteLine("proc_inspect_replacing ERR! 一意名１なし "+ss);
    System.Environment.Exit(0);
   }

   wkbf=String.Format("int _ln{0:D2}={1}.length(); fd.Insp_rep={1};\r\n",Insp_idx,sir);
   sx=String.Format("int [] Chk{0:D2}=new int[_ln{0:D2}]; for (int i=0;i<_ln{0:D2};i++)^ Chk{0:D2}[i]=0; ~\r\n",Insp_idx);
   sx=sx.Replace("^","{");
   sx=sx.Replace("~","}");
   wkbf+=sx;
   w_rep=wkbf;
   for(iy=0;iy<ppi;iy++) {
    if(dp1[iy]=="all" ||dp1[iy]=="leading" ||dp1[iy]=="first") {
     w_alc=w_alcs=w_bef=w_aft="";
     w_bef="\"\"";
     w_aft="\"\"";
     if(dp1[iy]=="all"){w_alc="\"a\"";}
     if(dp1[iy]=="leading"){w_alc="\"l\"";}
     if(dp1[iy]=="first"){w_alc="\"f\"";}
     // The pattern is the token after the mode word and the replacement is two tokens further on,
     // past "by".
     w_alcs=dp1[iy+1];
     w_bys=dp1[iy+3];
     if(iy+5<ppi&&dp1[iy+4]=="before") {
      w_bef=dp1[iy+5];
      if(iy+7<ppi&&dp1[iy+6]=="after") {
       w_aft=dp1[iy+7];
      }
     }
     if(iy+5<ppi&&dp1[iy+4]=="after") {
      w_aft=dp1[iy+5];
      if(iy+7<ppi&&dp1[iy+6]=="before") {
       w_bef=dp1[iy+7];
      }
     }
     replacing_set(ref wkbf,sir,w_alc,w_alcs,w_bys,w_bef,w_aft);
     w_rep+=wkbf;
     // Further pairs under the same mode are scanned from iy+4, past the first by, so all "a" by
     // "b" "c" by "d" gives a second call for "c" to "d". The scan stops at the next mode word.
     for(ix=iy+4;ix<ppi;ix++) {
      if(dp1[ix]=="all" ||dp1[ix]=="leading" 
       ||dp1[ix]=="first"||dp1[ix]=="characters") { //他に文字の置き換え
       break;
      }
      if(dp1[ix]=="by") {
       w_bef=w_aft="\"\"";
       w_alcs=dp1[ix-1];
       w_bys=dp1[ix+1];
       if(ix+3<ppi&&dp1[ix+2]=="before") {
        w_bef=dp1[ix+3];
        if(ix+5<ppi&&dp1[ix+4]=="after") {
         w_aft=dp1[ix+5];
        }
       }
       if(ix+3<ppi&&dp1[ix+2]=="after") {
        w_aft=dp1[ix+3];
        if(ix+5<ppi&&dp1[ix+4]=="before") {
         w_bef=dp1[ix+5];
        }
       }
       replacing_set(ref wkbf,sir,w_alc,w_alcs,w_bys,w_bef,w_aft);
       w_rep+=wkbf;
       continue;
      }
     }//for ix
     continue;
    }
    if(dp1[iy]=="characters") {
     w_bef=w_aft="\"\"";
     w_alc="\"c\"";
     w_alcs="\"*\"";
     // CHARACTERS BY x: the replacement is two tokens after characters.
     w_bys=dp1[iy+2];
     if(iy+4<ppi&&dp1[iy+3]=="before") {
      w_bef=dp1[iy+4];
      if(iy+6<ppi&&dp1[iy+5]=="after") {
       w_aft=dp1[iy+6];
      }
     }
     if(iy+4<ppi&&dp1[iy+3]=="after") {
      w_aft=dp1[iy+4];
      if(iy+6<ppi&&dp1[iy+5]=="before") {
       w_bef=dp1[iy+6];
      }
     }
     replacing_set(ref wkbf,sir,w_alc,w_alcs,w_bys,w_bef,w_aft);
     w_rep+=wkbf;
     continue;
    }
   }//for
   CobolTranslator.Fwrite("w01","",w_rep);
   Insp_idx++;
  }

  /// <summary>
  /// INITIALIZE: each operand after the verb, up to REPLACING or the first name Hvarsh does not
  /// know, becomes "move %Space to X" when CobolTranslator.PictureClause holds x or S and "move
  /// %Zero to X" otherwise; the verb is blanked. "initialize a b", with only a's picture holding x,
  /// becomes "move %Space to a move %Zero to b". proc_codegen then splits that into two MOVEs, and
  /// proc_move maps %Space and %Zero to literals.
  /// </summary>
  static private void proc_initialize_move(ref string ss) {
   /* initialize 内部サブルーチン  initialize_pre() */
   string sw;
   bool kbn;
   int ppi=0;
   sw="";
   // REPLACING is only reported; its token stops the conversion.
   if(ss.IndexOf("replacing")>=0 && ss.IndexOf("by")>=0){
    System.Console.WriteLine(
     "initialize_pre INTIALIZEのREPLACING指定は無視(無いものとする)します！ "+
     ss);
   }
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   ppi=spx.Length;
   int yl=0;

   for(int ix=0;ix<ppi;ix++) {
    if(spx[ix]=="initialize") {
     spx[ix]="";
     for(int iy=ix+1;iy<ppi;iy++) {
      if(spx[iy]=="replacing") {
       yl=1;
       break;
      }

      kbn=CobolTranslator.Hvarsh(spx[iy],ref sw);
      if(kbn) {
       if( (CobolTranslator.PictureClause.IndexOf("x")>=0) || (CobolTranslator.PictureClause.IndexOf("S")>=0)){ //x,s
        sw=String.Format("move %Space to {0}",spx[iy]);
        spx[iy]=sw;
       } else {
        sw=String.Format("move %Zero to {0}",spx[iy]);
        spx[iy]=sw;
       }

      } else {
       yl=1;
       break;
      }
     }
    }// initialize
    if(yl==1) {
     break;
    }
   }//for
   ss=String.Join(" ",spx);
  }

  /// <summary>
  /// EXIT PERFORM: "exit to test of perform" and "exit test perform" become the token Next, and
  /// "exit perform" becomes *last. The freed tokens turn into blanks that the next split drops.
  /// </summary>
  static private void proc_exit_perform(int kbn,ref string ss) {
   string[] spx;
   int ix;
   int idx=0;
   // Two substring tests skip the token work for sentences that cannot contain the phrase.
   if(ss.IndexOf("exit")<0) {
    return;
   }
   if(ss.IndexOf("perform")<0) {
    return;
   }
   string sx=ss;
   spx=sx.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   sx=String.Join(" ",spx);
   sx=sx.Replace("exit to test","exit test");
   sx=sx.Replace("test of perform","test perform");	
   spx=sx.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   idx=spx.Length;
   for(ix=0;ix<idx;ix++) {
    if(ix+2<idx && spx[ix]=="exit" && spx[ix+1]=="test"
     && spx[ix+2]=="perform"){
     spx[ix]="Next";
     spx[ix+1]=" ";
     spx[ix+2]=" ";
    }
    else if(ix+1<idx && spx[ix]=="exit" && spx[ix+1]=="perform"){
     spx[ix]="*last";
     spx[ix+1]=" ";
    }
   }
   sx=String.Join(" ",spx);
   ss=sx;
  }

  /// <summary>
  /// Rewrites SIZE ERROR clauses. Pass 1 shortens the phrases to *sz_err and *Nsz_err markers. Pass
  /// 2 turns each marker into an if or Elsif on cb._SZ_ERR, closes it with end_if before the END
  /// token of the arithmetic verb, and stars the verb that the clause belongs to.
  /// </summary>
  static private void size_error(ref string sx) {
   /* size error */
   int[] SPi=new int[MaxTokens];
   int NKOMOKU=150;
   int[] wkd=new int[NKOMOKU];
   int spi=0;
   int spi2=0;
   int spi3=0;
   string pmg="";
   int ix;
   int px=0;
   string[] spx=sx.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi=spx.Length;
   for(ix=0;ix<spi;ix++) {
    px=VerbTables.Hyop_srh(spx[ix]);
    if(px>0) {
     SPi[ix]=px;
     wkd[px]++;
    }
   }
   int kbn=0;
   int kbn2=0;
   // "size error" (codes 80, 81) collapses into *sz_err and "not size error" (83, 80, 81) into
   // *Nsz_err; the absorbed tokens are blanked and stepped over.
   for(ix=0;ix<spi;ix++) { 
    if(ix+1<spi&&SPi[ix]==80&&SPi[ix+1]==81) {//size error, end size error
     spx[ix]="*sz_err"; //※;
     spx[ix+1]=" "; //半角空き　つめるため
     kbn++;
     ix++;//貫け
    }
    else if(ix+2<spi&&SPi[ix]==83&&SPi[ix+1]==80&&SPi[ix+2]==81) {
     // NOT ON SIZE ERROR
     spx[ix]="*Nsz_err"; //※;
     spx[ix+1]=" ";
     spx[ix+2]=" ";
     kbn2++;
     ix+=2;//貫け
    }
   }
   pmg=String.Join(" ",spx);
   spx=pmg.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi=spx.Length;
   int wx=0;
   int wy=0;
   // Each round handles one marker. The marker becomes an if on cb._SZ_ERR, a later opposite
   // marker becomes the Elsif branch, and the first end token with a code from 11 to 15 gets
   // end_if in front. A repeated marker or a missing end token ends the process.
   do {
    wx=0;
    wy=0;
    for(ix=0;ix<spi;ix++) {
     spi2=VerbTables.Hadd_srh(spx[ix]);//ADD,COMPUTE,DIV,MUL,SUB
     if(spi2==8) {//size error
      wx=1;
      spx[ix]="if cb._SZ_ERR = 1 move 0 to cb._SC"; 
      for(int sz=ix+1;sz<spi;sz++) {
       spi2=VerbTables.Hadd_srh(spx[sz]);
       if(spi2==8) {
        System.Console.WriteLine("size_error ERR!? SIZE ERROR２回？ "+sx);
        System.Environment.Exit(0);
       }
       if(spi2==9) {//NOT size error
        spx[sz]="Elsif cb._SZ_ERR = 0 move 0 to cb._SC"; 
       }
       if(spi2>=11&&spi2<=15) {
        spx[sz]="end_if "+spx[sz];
        wy=spi2;
        break;
       }
      }//for
     } else if(spi2==9) {//NOT size error
      wx=1;
      spx[ix]="if cb._SZ_ERR = 0 move 0 to cb._SC";
      for(int sz=ix+1;sz<spi;sz++) {
       spi2=VerbTables.Hadd_srh(spx[sz]);
       if(spi2==9) {//NOT size error
        System.Console.WriteLine("size_error ERR!? NOT SIZE ERROR２回？ "+sx);
        System.Environment.Exit(0);
       }
       if(spi2==8) {//size error
        spx[sz]="Elsif cb._SZ_ERR = 1 move 0 to cb._SC"; 
       }
       if(spi2>=11&&spi2<=15) {
        spx[sz]="end_if "+spx[sz];
        wy=spi2;
        break;
       }
      }
     }
     if(wx==1) {
      if(wy==0) {
       System.Console.WriteLine("size_error ERR!? END-XXX 明示範囲符がない！ "+sx);
       System.Environment.Exit(0);
      }
      // Walks back from the marker to the nearest arithmetic verb that matches the end token and
      // stars it, the form the handlers expect for codes 36 to 40. "add a to b size error move 0
      // to b end_add" ends as "*add a to b if cb._SZ_ERR = 1 move 0 to cb._SC move 0 to b end_if
      // end_add".
      for(int ss=ix-1;ss>=0;ss--) {
       spi3=VerbTables.Hyop_srh(spx[ss]);
       if(spi3==2||spi3==7||spi3==11||spi3==20||spi3==33) {//add compute div mul sub
        px=0;
        switch(wy) {
         case 11: px=2;break; //add
         case 12: px=7;break; //compute
         case 13: px=11;break; //divide
         case 14: px=20;break; //mult
         case 15: px=33;break; //subtract
        }
        if(spi3==px) {
         spx[ss]="*"+spx[ss]; //"*size error" 81;
         break;
        }
       } //if(spi3
      } //for(int ss
      // Only one marker per round; the do-while rescans until a round finds none.
      break; //int ix
     }
    }//for
   } while(wx!=0);
   sx=String.Join(" ",spx);
  }

  /// <summary>
  /// Turns a condition into an if header. It writes a header by kbn, then rewrites the tokens in
  /// stages. Relational and class words become ^^-marked operators, arithmetic spans are checked,
  /// function calls are glued together and omitted subjects after and/or are filled in. The marks
  /// are then removed, and and/or/not become &amp;&amp;, || and !. Class tests and character
  /// comparisons become fd calls. Last come the closing parenthesis, an optional comment and the
  /// opening brace.
  /// </summary>
  static private void proc_if(int kbn, string ss) {
   /* 内部サブルーチン  if_pre() */
   string wkbf="";
   string wkd="";
   string sp="";
   string sz="";
   IfDescription="";
   else_dep=0;

   // Header by kbn: 0 writes the indented "if (" at once, 1 puts it in ConditionBuffer, 2 starts a
   // bare "(" there for loop conditions, and 5 closes the previous branch with "}" and opens "else
   // if (". 999 writes no header.
   if (kbn!=999){
    if(kbn==0) {
     if_depth(0,ref sp,IfDepth);
     sp+="if (";
	 CobolTranslator.Fwrite("w01", "", sp);
    }
    else if(kbn==1) {
     if_depth(0,ref sp,IfDepth);
     sp+="if (";
	 ConditionBuffer=sp;
    }
    else if(kbn==2) {
     sp="(";
	 ConditionBuffer=sp;
    }
    /* else-if */
    else if(kbn==5) {
     if_depth(0,ref wkd,IfDepth);
     sp=wkd+"}\r\n"+wkd+"else if (";
     CobolTranslator.Fwrite("w01","",sp);
    }
   } //kbn!=999

   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   int spi2=spx.Length;
   int ix;
   for(ix=0;ix<spi2;ix++) {
    // A leading & marks a condition name, which is turned into a call compared with true; "&flag"
    // ends as flag("") == true once = has become ==.
    if(spx[ix].IndexOf("&")==0) {
     spx[ix]=spx[ix].Replace("&","");
     spx[ix]=spx[ix]+"(\"\") = true";
    }
   } //for //if
   ss=String.Join(" ",spx);

   // Elsif is removed before if, which is then stripped only as a whole word; the added leading
   // space lets a first-token if match too.
   ss=ss.Replace("Elsif "," "); //elsifは１回目のif文でひっかかるため
   ss=(" "+ss).Replace(" if "," ");
   ss=ss.Replace(" is "," ");
   ss=ss.Replace(" then "," ");
   ss=ss.Replace(" equal to "," equal ");
   ss=ss.Replace("_continue_","");
   // Parentheses are padded so that they become tokens of their own.
   ss=ss.Replace("("," ( "); /* if(ix) を避けるため  ( のまえに空白  */
   ss=ss.Replace(")"," ) ");
   ss=ss.TrimStart();

   spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi2=spx.Length;

/* add not equal expression */
   for(ix=0;ix<spi2;ix++) {
    // Relational words become single tokens prefixed with ^^, which later stages use to find
    // comparison operators until the marks are removed; absorbed words are blanked and skipped.
    if(spx[ix]=="and"||spx[ix]=="or") {
     ;
    } else if (ix+2<spi2&&spx[ix]=="greater"&&spx[ix+1]=="or"&&spx[ix+2]=="equal") {
     spx[ix]="^^>=";
     spx[ix+1]=spx[ix+2]="";
     ix+=2;
    } else if (ix+1<spi2&&spx[ix]=="less"&&spx[ix+1]=="or"&&spx[ix+2]=="equal") {
     spx[ix]="^^<=";
     spx[ix+1]=spx[ix+2]="";
     ix+=2;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="<") {
     spx[ix]="^^>=";
     spx[ix+1]="";
     ix++;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]==">") {
     spx[ix]="^^<=";
     spx[ix+1]="";
     ix++;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="=") {
     spx[ix]="^^!=";
     spx[ix+1]="";
     ix++;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="greater") {
     spx[ix]="^^<=";
     spx[ix+1]="";
     ix++;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="less") {
     spx[ix]="^^>=";
     spx[ix+1]="";
     ix++;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="equal") {
     spx[ix]="^^!=";
     spx[ix+1]="";
     ix++;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="numeric") {
     spx[ix]="^^!= _Numeric_";
     spx[ix+1]="";
     ix++;
     wkd=" NOT NUMERIC ";
     IfDescription+=wkd;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="alphabetic") {
     spx[ix]="^^!= _Alphabetic_";
     spx[ix+1]="";
     wkd=" NOT ALPHABETIC ";
     IfDescription+=wkd;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="alphabetic-lower") {
     spx[ix]="^^!= _AlphabeticLow_";
     spx[ix+1]="";
     wkd=" NOT ALPHABETIC-LOWER ";
     IfDescription+=wkd;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="alphabetic-upper") {
     spx[ix]="^^!= _AlphabeticUpp_";
     spx[ix+1]="";
     wkd=" NOT ALPHABETIC-UPPER ";
     IfDescription+=wkd;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="positive") {
     // Sign tests compare with Zero when the item before has _Type 10, and with 0 otherwise.
     bool yy=CobolTranslator.Hvarsh(spx[ix-1],ref sz);
     if(yy && CobolTranslator._Type==10) { //display
      spx[ix]="^^<= Zero";
     } else {
      spx[ix]="^^<= 0";
     }
     spx[ix+1]="";
     ix++;
     wkd=" NOT POSITIVE ";
     IfDescription+=wkd;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="negative") {
     bool yy=CobolTranslator.Hvarsh(spx[ix-1],ref sz);
     if(yy && CobolTranslator._Type==10) { //display
      spx[ix]="^^>= Zero";
     } else {
      spx[ix]="^^>= 0";
     }
     spx[ix+1]="";
     ix++;
     wkd=" NOT NEGATIVE ";
     IfDescription+=wkd;
    } else if (ix+1<spi2&&spx[ix]=="not"&&spx[ix+1]=="zero") {
     bool yy=CobolTranslator.Hvarsh(spx[ix-1],ref sz);
     if(yy && CobolTranslator._Type==10) { //display
      spx[ix]="^^!=";
      spx[ix+1]="Zero";
     } else if(yy && CobolTranslator._Type>=20 && CobolTranslator._Type<=41) { //数字２０
      spx[ix]="^^!=";
      spx[ix+1]="0";
     } else if(yy && (CobolTranslator._Type==50 || CobolTranslator._Type==51)) {
      spx[ix]="^^!=";
      spx[ix+1]="0";
     }
     ix++;
     wkd=" NOT ZERO ";
     IfDescription+=wkd;
    } else if (spx[ix]=="numeric") {
     spx[ix]="^^== _Numeric_";
     wkd=" NUMERIC ";
     IfDescription+=wkd;
    } else if (spx[ix]=="alphabetic") {
     spx[ix]="^^== _Alphabetic_";
     wkd=" ALPHABETIC ";
     IfDescription+=wkd;
    } else if (spx[ix]=="alphabetic-lower") {
     spx[ix]="^^== _AlphabeticLow_";
     wkd=" ALPHABETIC-LOWER ";
     IfDescription+=wkd;
    } else if (spx[ix]=="alphabetic-upper") {
     spx[ix]="^^== _AlphabeticUpp_";
     wkd=" ALPHABETIC-UPPER ";
     IfDescription+=wkd;
    } else if (spx[ix]=="positive") {
     bool yy=CobolTranslator.Hvarsh(spx[ix-1],ref sz);
     if(yy && CobolTranslator._Type==10) { //display
      spx[ix]= "^^> Zero";
     } else {
      spx[ix]= "^^> 0";
     }
     wkd=" POSITIVE ";
     IfDescription+=wkd;
    } else if (spx[ix]=="negative") {
     bool yy=CobolTranslator.Hvarsh(spx[ix-1],ref sz);
     if(yy && CobolTranslator._Type==10) { //display
      spx[ix]= "^^< Zero";
     } else {
      spx[ix]= "^^< 0";
     }
     wkd=" NEGATIVE ";
     IfDescription+=wkd;
    } else if (spx[ix]=="greater") {
     spx[ix]= "^^>";
    } else if (spx[ix]=="less") {
     spx[ix]= "^^<";
    } else if (spx[ix]=="equal") {
     spx[ix]= "^^==";
    } else if (spx[ix]==">") {
     spx[ix]= "^^>";
    } else if (spx[ix]=="<") {
     spx[ix]= "^^<";
    } else if (spx[ix]=="=") {
     spx[ix]= "^^==";
    } else if (spx[ix]==">=") {
     spx[ix]= "^^>=";
    } else if (spx[ix]=="<=") {
     spx[ix]= "^^<=";
    } else if (spx[ix]=="zero") { /* ＯＲ比較演算  exg:EQ-FLG EQUAL "1" OR ZERO */
     if(ix-1>=0&&spx[ix-1].IndexOf("^^")>=0) {
      spx[ix]= "Zero";
     } else if(ix-2>=0&&spx[ix-2].IndexOf("^^")>=0) {
      spx[ix]= "Zero";
     } else {
      spx[ix]= "^^== Zero";
     }
    }
   }//for spx
   wkbf=String.Join(" ",spx);   /* add not equal expression */ 

   /**pow 0.0*/
   spx=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi2=spx.Length;
   // VerbTables.math_pow_zero rewrites the token array in place before the arithmetic pass.
   VerbTables.math_pow_zero(ref spx,spi2);
   wkbf=String.Join(" ",spx);

   /** < > = and ANDくくり */
   string[] sp1;
   sp1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi2=sp1.Length;
   wkd="";

   int tart=0;
   int tarx=-1;
   // Each operand span between and, or, not and operator tokens goes to
   // VerbTables.arithmetic_exp_chk; the last span is handled after the loop.
   for(ix=0;ix<spi2;ix++) {
    /*math */
    if(sp1[ix]=="and"||sp1[ix]=="or"||sp1[ix]=="not"||sp1[ix].IndexOf("^^")>=0) {
     tarx=ix-1;
     VerbTables.arithmetic_exp_chk(tart,tarx,ref sp1,spi2); //演算式
     tart=ix+1;
    }
   }
   VerbTables.arithmetic_exp_chk(tart,spi2-1,ref sp1,spi2); //演算式
   wkbf=String.Join(" ",sp1);
   sp1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   wkbf=String.Join(" ",sp1);

   /*func */
   sp1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi2=sp1.Length;
   wkd="";
   int tar=-1;
   int tary=-1;
   // A function_ token is glued, with no separator, to the tokens after it up to the next
   // operator, and or or, so the whole call becomes one token.
   for(int zb=0;zb<spi2;zb++) {
    if(sp1[zb]=="function_") {
     tar=zb;
     tary=spi2-1;
     for(int zc=zb+1;zc<spi2;zc++) {
      if(sp1[zc].IndexOf("^^")>=0 || sp1[zc]=="and" || sp1[zc]=="or") {
       tary=zc-1;
       break;
      }
     }
     wkd=String.Join("",sp1,tar,tary-tar+1);
     sp1[zb]=wkd;
     for(int zc=zb+1;zc<=tary;zc++) {
      sp1[zc]=" "; //２から先は削除(空白に)
     }
     zb=tary;
    } //function_
   } //for
   wkbf=String.Join(" ",sp1);
   sp1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi2=sp1.Length;

   /* and/or の後の主語・比較演算子の省略を補う */
   string varx="";
   string wo1="";
   // Restores omitted subjects after and/or. Tokens up to the next and/or are counted, ignoring
   // parentheses, and wy is the position of the last operator among them. A wy of 0 means subject
   // and operator are both missing; 1 means only the subject is. Both are copied from the nearest
   // earlier comparison, so "a ^^> 1 or 2" becomes "a ^^> 1 or a ^^> 2". Each pass inserts once
   // and re-splits until nothing is added.
   while(true) {
    int wx=0;
    int wy=0;
    int wan=0;
    int done=0;
    for(ix=0;ix<spi2;ix++) {
     if(sp1[ix]=="and"||sp1[ix]=="or") {
      wx=wy=0;
      for(int zz=ix+1;zz<spi2;zz++) {
       if(sp1[zz]=="("||sp1[zz]==")") {
        continue;
       }
       if(sp1[zz]=="and"||sp1[zz]=="or") {
        break;
       }
       if(sp1[zz].IndexOf("^^")>=0) {
        wx++;
        wy=wx;
       } else {
        wx++;
       }
      }
      if(wy==0) {
       wan=2; //主語と比較演算子の省略
      } else if(wy==1) {
       wan=1; //主語の省略
      }
      if(wan>0) {
       for(int z=ix-1;z>=0;z--) {
        if(sp1[z].IndexOf("^^")>=0&&z-1>=0&&sp1[z-1]!="and"&&sp1[z-1]!="or") {
         varx=sp1[z-1]; //一意名
         wo1=sp1[z];
         break;
        }
       }
       // When there is no earlier comparison to copy the missing subject or operator from, the
       // process ends.
       if(varx=="") {
        System.Console.WriteLine("proc_if ERR? 比較条件の主語（左辺）の省略? "+wkbf);
        System.Environment.Exit(0);
       }
       if(wo1=="") {
        System.Console.WriteLine("proc_if ERR? 比較条件の主語（左辺）と比較演算子の省略? "+wkbf);
        System.Environment.Exit(0);
       }
       if(wan==2) {
        sp1[ix]=sp1[ix]+' '+varx+' '+wo1;
        done=1;
        break;
       }
       if(wan==1) {
        sp1[ix]=sp1[ix]+' '+varx;
        done=1;
        break;
       }
      } //wan>0
     }
    }//ix
    if(done!=1) {
     break;
    }
    wkbf=String.Join(" ",sp1);
    sp1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
    spi2=sp1.Length;
    varx="";
    wo1="";
   }//while
   wkbf=String.Join(" ",sp1);
   // After VerbTables.hyoui_const the ^^ marks are removed, which leaves plain operators.
   VerbTables.hyoui_const("proc_if",ref wkbf);
   wkbf=wkbf.Replace("^^","");
   ss=wkbf;
   sp1=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi2=sp1.Length;

   /** 文字と数字の区別 **/
   string stam="";
   // and, or and not become &&, || and !.
   for(ix=0;ix<spi2;ix++) {
    if(sp1[ix]=="and") {
     sp1[ix]="&&";
    }
    if(sp1[ix]=="or") {
     sp1[ix]="||";
    }
    if(sp1[ix]=="not") {
     sp1[ix]="!";
    }
    // "x == _Numeric_" becomes (fd._Numeric(x)), with x wrapped in String.valueOf when Hvarsh
    // knows it and its _Type is not 10; the != form adds a leading !. The two used tokens are
    // blanked.
    if(ix+2<spi2&&sp1[ix+1]=="=="&&sp1[ix+2]=="_Numeric_") {
     bool yy=CobolTranslator.Hvarsh(sp1[ix],ref stam);
     if(yy && CobolTranslator._Type!=10) { //display
      sp1[ix]="(fd._Numeric(String.valueOf("+sp1[ix]+")))";
     } else {
      sp1[ix]="(fd._Numeric("+sp1[ix]+"))";
     }
     sp1[ix+1]=" ";
     sp1[ix+2]=" ";
    } else if(ix+2<spi2&&sp1[ix+1]=="!="&&sp1[ix+2]=="_Numeric_") {
     bool yy=CobolTranslator.Hvarsh(sp1[ix],ref stam);
     if(yy && CobolTranslator._Type!=10) { //display
      sp1[ix]="!(fd._Numeric(String.valueOf("+sp1[ix]+")))";
     } else {
      sp1[ix]="!(fd._Numeric("+sp1[ix]+"))";
     }
     sp1[ix+1]=" ";
     sp1[ix+2]=" ";
    } else if(ix+2<spi2&&sp1[ix+1]=="=="&&sp1[ix+2]=="_Alphabetic_") {
     bool yy=CobolTranslator.Hvarsh(sp1[ix],ref stam);
     if(yy && CobolTranslator._Type!=10) { //display
      sp1[ix]="(fd._Alphabetic(String.valueOf("+sp1[ix]+")))";
     } else {
      sp1[ix]="(fd._Alphabetic("+sp1[ix]+"))";
     }
     sp1[ix+1]=" ";
     sp1[ix+2]=" ";
    } else if(ix+2<spi2&&sp1[ix+1]=="!="&&sp1[ix+2]=="_Alphabetic_") {
     bool yy=CobolTranslator.Hvarsh(sp1[ix],ref stam);
     if(yy && CobolTranslator._Type!=10) { //display
      sp1[ix]="!(fd._Alphabetic(String.valueOf("+sp1[ix]+")))";
     } else {
      sp1[ix]="!(fd._Alphabetic("+sp1[ix]+"))";
     }
     sp1[ix+1]=" ";
     sp1[ix+2]=" ";
    }
   }//for ix
   wkbf=String.Join(" ",sp1);
   ss=wkbf;
   sp1=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi2=sp1.Length;
   /** 変数名の場合の判断 **/
   for(ix=0;ix<spi2;ix++) {
    int sty1=0;
    int sty2=0;
    // Each side of a comparison is classed 1 for character data (an x or S picture, or a quoted
    // literal) and 2 for an fd._ call. Character against character, or against an fd._ call,
    // becomes fd.Compare(left,right) op 0; with a of an x picture, a == "Y" ends as
    // fd.Compare(a,"Y") == 0. Character against number only prints a warning.
    if(sp1[ix]==">"||sp1[ix]==">="||sp1[ix]=="<"||sp1[ix]=="<="
     ||sp1[ix]=="=="||sp1[ix]=="!=") {
     bool yy=CobolTranslator.Hvarsh(sp1[ix-1],ref stam);
     if(yy && (CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0)) { // 文字
      sty1=1;
     } else {
      if(sp1[ix-1].IndexOf("\"")>=0) {
       sty1=1; // 文字
      }
      if(sp1[ix-1].IndexOf("fd._")==0) {
       sty1=2;
      }
     }
     yy=CobolTranslator.Hvarsh(sp1[ix+1],ref stam);
     if(yy && (CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0)) { // 文字
      sty2=1;
     } else {
      if(sp1[ix+1].IndexOf("\"")>=0) {
       sty2=1; // 文字
      }
      if(sp1[ix+1].IndexOf("fd._")==0) {
       sty2=2;
      }
     }
     if(sty1!=0||sty2!=0) {
      if((sty1==0&&sty2==1)||(sty1==1&&sty2==0)) {
       System.Console.WriteLine("proc_if ER? 文字と数字の比較? "+ss);
      } else if((sty1==1&&sty2==1)||(sty1==1&&sty2==2)||(sty1==2&&sty2==1)) {
       sp1[ix-1]="fd.Compare("+sp1[ix-1]+","+sp1[ix+1]+")";
	   sp1[ix+1]="0";
      }
     }
    }
   }//for ix
   ss=String.Join(" ",sp1);
   /** and、or、数値つきCompe **/
   sp=ss;
   // Collected class and sign words become a // comment placed after the closing parenthesis.
   if(IfDescription!="") {
    wkd=" //!<< --";
    wkd+=IfDescription;
    IfDescription=wkd;
   }
   // Modes 0 and 5 write the rest of the condition directly, mode 1 appends it with the comment to
   // ConditionBuffer, and mode 2 appends only ")".
   if(kbn==0) {
    sp+=")";
    sp+=IfDescription;
    sp+="\r\n";
    CobolTranslator.Fwrite("w01","",sp);
   } else if(kbn==5) {
    sp+=")";
    sp+=IfDescription;
    sp+="\r\n";
    CobolTranslator.Fwrite("w01","",sp);
   } else if(kbn==1) {
    sp+=")";
    sp+=IfDescription;
    sp+="\r\n";
    ConditionBuffer+=sp;
   } else if(kbn==2) {
    sp+=")";
    ConditionBuffer+=sp;
   }

   // Modes 0 and 5 then write an opening brace at the IfDepth indentation and mode 1 appends it;
   // mode 2 gets none.
   if_depth(0,ref sp,IfDepth);
   sp+="{\r\n";
   if(kbn==0) {
    CobolTranslator.Fwrite("w01","",sp);
    return;
   }
   if(kbn==5) {
    CobolTranslator.Fwrite("w01","",sp);
    return;
   }

   if(kbn==1) {
    ConditionBuffer+=sp;
   }
  }
  /// <summary>
  /// ELSIF is built as an if header in mode 5, which closes the previous branch first.
  /// </summary>
  static private void proc_elsif(int kbn, string ss) {
   proc_if(5,ss); //単純にif文として作る
  }

  /// <summary>
  /// If an else block is already open, an end-if is emitted first to close it. The branch is then
  /// closed, an else block opened, and else_dep set for the next ELSE.
  /// </summary>
  static private void proc_else(int kbn, string ss) {
   string wk1;
   string sx="";
   if(else_dep==1) {//Elsif対応
    meirei_codegen(0,"end-if",46); //「}」一括出力
    else_dep=0;
   }
   if_depth(0,ref sx,IfDepth);
   wk1=sx+"}\r\n";
   wk1+=sx+"else"+"\r\n";
   wk1+=sx+"{\r\n";
    CobolTranslator.Fwrite("w01","",wk1);
   else_dep=1;
  }

  /// <summary>
  /// Closes one block at the current IfDepth indentation; IfDepth itself is left unchanged.
  /// </summary>
  static private void proc_end_if(int kbn, string ss) {
   string wk1;
   string sx="";
   if_depth(0,ref sx,IfDepth);
   wk1=sx;
   wk1+="}\r\n";
    CobolTranslator.Fwrite("w01","",wk1);
   if(else_dep>0) {
    else_dep=0;
   }
  }

  /// <summary>
  /// Returns, and stores in ss, 2*if_dep spaces for kbn 0 or 2*(if_dep+1) for kbn 1; a negative
  /// depth counts as 0 and any other kbn gives "". Depth 2 gives 4 or 6 spaces.
  /// </summary>
  public static string if_depth(int kbn,ref string ss, int if_dep) { /**public**/
   if(kbn<0||kbn>1) {
    ss="";
    return(ss);
   }
   if(if_dep<0) {
    if_dep=0;
   }  
   if(kbn==0) {
    ss=new string(' ',if_dep*2);
   } else if(kbn==1) {
    ss=new string(' ',(if_dep+1)*2);
   }
   return(ss);
  } //pub

  /// <summary>
  /// Rebuilds IndentLevel0 to IndentLevel3 as 2*IfDepth, +2, +4 and +6 spaces, so IfDepth 1 gives
  /// 2, 4, 6 and 8. Both kbn branches use IfDepth, and a negative IfDepth is reset to 0 first.
  /// </summary>
  static private void if_depxx(int kbn) {
   string sp="";
   IndentLevel3=IndentLevel2=IndentLevel1=IndentLevel0=sp;
   if(IfDepth<0) {
    IfDepth=0;
   }
   int ix,idx;
   idx=-1;
   if(kbn==1) {
    idx=IfDepth;
   } else {
    idx=IfDepth;
   }
   for(ix=0;ix<idx;ix++) {
    IndentLevel0+="  ";
   }
      for(ix=0;ix<=idx;ix++) {
       IndentLevel1+="  ";
      }
      for(ix=0;ix<=idx+1;ix++) {
       IndentLevel2+="  ";
      }
      for(ix=0;ix<=idx+2;ix++) {
       IndentLevel3+="  ";
      }
  } //pub
  /// <summary>
  /// SET: tokens are mapped with VerbTables.Hadd_srh, and wkd2 keeps each code's last position.
  /// ON/OFF (codes 20, 21) end the process, and code 22 turns each &amp;name operand into
  /// name("true"). Otherwise the operands before code 18, 19 or 1 get +=, -= or = of the token
  /// after code 1 or 3. "set i j to 1" gives "i = 1;" and "j = 1;", each followed by CM_set's Set
  /// call.
  /// </summary>
  static private void proc_set(int kbn,string ss) {
    /* internal subroutine set_pre() */
   string wkd,wkbf,tuka;
   string sw=wkd=wkbf="";
   int ix,iy;
   int duf=0;
   int dux=200;
   int[] wkd1=new int[dux];
   int[] wkd2=new int[dux];
   int set_len=0;
   sw="";
   for(ix=0;ix<dux;ix++) {
    wkd1[ix]=wkd2[ix]=0;
   }
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   set_len=spx.Length;
   for(ix=0;ix<set_len;ix++) {
    iy=VerbTables.Hadd_srh(spx[ix]);
    if(iy>0) {
     wkd1[ix]=iy;
     wkd2[iy]=ix;
    }//if
   } //for
    /* 条件名 SET TO TRUE 使用の対応 */
    if(wkd2[20]>0||wkd2[21]>0) { //on off
     System.Console.WriteLine("proc_set スイッチＯＮ，ＯＦＦ、変換できません"+ss);
     System.Environment.Exit(0);   
    } else if(wkd2[22]>0) { /* 条件名 */
     int ix2=0;
     if_depxx(0);
     // Condition-name operands lie between the verb and the code 22 token, and each must carry the
     // & mark or the process ends.
     for(ix=1;ix<wkd2[22]-1;ix++) {
      if(spx[ix].IndexOf("&")==0) { //条件付きの条件名使用の解除
       spx[ix]=spx[ix].Replace("&","");
       wkd=String.Format("{0}(\"true\"); //SET {0} TO TRUE\r\n"
        ,spx[ix]);
       sw=sw+IndentLevel1+wkd;
      } else {
       ix2=1;
      }
     } //for
     if(ix2==1) {
      System.Console.WriteLine("proc_set 条件名条件？？？ "+ss);
      System.Environment.Exit(0);  
     }
     // kbn 0 writes the lines at once; any other kbn leaves them in ConditionBuffer.
     if(kbn==0) {
      CobolTranslator.Fwrite("w01","",sw);
     } else {
      ConditionBuffer=sw;
     }

     return;
    } /* 条件名 */
    if(wkd2[18]>0) { //add
     duf=wkd2[18];
    } else if(wkd2[19]>0) { //subtract
     duf=wkd2[19];
    } else if(wkd2[1]>0) { //move 
     duf=wkd2[1];
    } else {
     System.Console.WriteLine("proc_set 変換できません"+ss);
     System.Environment.Exit(0);   
    }
    wkbf="";
    for(ix=1;ix<duf;ix++) {
     wkbf=wkbf+' '+spx[ix];
    }

    int szer=0; 
    if(wkd2[20]>0 || wkd2[21]>0 || wkd2[22]>0) { //on off set-cond
     szer=2; //szer2 ON,OFF,set-cond
    }
    if(szer==0) {
     string[] sp2=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     set_len=sp2.Length;
     if(wkd2[1]>0) {
      wkd=spx[wkd2[1]+1];
     } else if(wkd2[3]>0) {
      wkd=spx[wkd2[3]+1];
     }
     if_depxx(0);
     int ggw=0;
     int gcw=0;
     // ggw and gcw stay 0, so CM_set adds no ROUNDED or SIZE ERROR flag for SET.
     for(ix=0;ix<set_len;ix++) {
      tuka=CM_set(sp2[ix],ggw,gcw); //SET文からのCB_SC用フラグ処理
      if(wkd2[18]>0) {
       wkbf=String.Format("{0} += {1}; {2}\r\n",
        sp2[ix],wkd,tuka);
       sw=sw+IndentLevel1+wkbf;
      } else if(wkd2[19]>0) {
       wkbf=String.Format("{0} -= {1}; {2}\r\n",
        sp2[ix],wkd,tuka);
       sw=sw+IndentLevel1+wkbf;
      } else if(wkd2[1]>0) {
       wkbf=String.Format("{0} = {1}; {2}\r\n",
        sp2[ix],wkd,tuka);
       sw=sw+IndentLevel1+wkbf;
      }
     }//for
     if(kbn==0) {
      CobolTranslator.Fwrite("w01","",sw);
     } else {
      ConditionBuffer=sw;
     }
    }//if(szer==0) {
  }
  /// <summary>
  /// ADD: the sources are summed with " + ", and each target gets += that sum, or = with GIVING,
  /// followed by CM_set's flags and Set call. "add a b to c d rounded" gives c += a + b and d += a
  /// + b, with cb._RD=1 on d. CORRESPONDING produces no code.
  /// </summary>
  static private void proc_add(int mn,int kbn,string ss) {
   /* internal subroutine add_pre() */
   string tuka;
   string sfl,wkbf,wkd;
   string sfg,sp;
   string[] spx;
   int ix,iy;
   int duf=0;
   int dux=200;
   int[] wkd1=new int[dux];
   int[] wkd2=new int[dux];
   int ms2=0;
   int ADD_CORR=0;
   int CMD=0;
   ss=ss.Replace(" on "," ");
   int szer=0;
   // The starred form (code 36 and up) comes from size_error; szer makes CM_set add cb._SC=1, and
   // text not starting with *add ends the process.
   if(mn>=36) {
    szer=1;
    if(ss.IndexOf("*add")!=0) {
     System.Console.WriteLine("proc_add [*add]???"+ss);
     System.Environment.Exit(0);
    }
   }

   sp="";
   for(ix=0;ix<dux;ix++) {
    wkd1[ix]=0;
   }
   for(ix=0;ix<dux;ix++) {
    wkd2[ix]=0;
   }
   spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   ms2=spx.Length;
   ADD_CORR=0;
   // CORRESPONDING stops the scan; the statement is reported and the method returns without
   // output.
   for(ix=0;ix<ms2;ix++) {
    if(spx[ix]=="corresponding"||spx[ix]=="corr") {
     System.Console.WriteLine("proc_add ＡＤＤ corresponding 変換できません"+ss);
     ADD_CORR=1;
     break;
    }
    iy=VerbTables.Hadd_srh(spx[ix]);
    if(iy>0) {
     wkd1[ix]=iy;
     wkd2[iy]=ix;
    }
   } //for
   if(ADD_CORR==1) {
    return;
   }
   // With GIVING the sources run up to giving and include the to operand, so "add a to b giving c"
   // gives c = a + b; without it they run up to to.
   if(wkd2[5]>0) { //add ... giving
    duf=wkd2[5];
   } else {
    duf=wkd2[1]; // add ... to
   }

   wkbf="";
   for(ix=1;ix<duf;ix++) {
    if(spx[ix]=="to") {
     ; //toは貫ける
    } else {
     wkbf=wkbf+' '+spx[ix];
    }
   } //for ==>' '

   wkbf=wkbf.Trim();
   wkd="";
   string[] spx1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   CMD=spx1.Length;
   for(ix=0;ix<CMD;ix++) {
    if(ix==0) {
     wkd=spx1[ix];
    } else {
     wkd=wkd+" + "+spx1[ix];
    }
   }

   wkbf="";
   // Targets follow up to a size-error marker (8, 9) or an end token (11); "on" is skipped.
   for(ix=duf+1;ix<ms2;ix++) {
    if(wkd1[ix]==8||wkd1[ix]==9||wkd1[ix]==11||spx[ix]=="") {
     break;
    }
    if(spx[ix]=="on") {
     ;
    } else {
     wkbf=wkbf+' '+spx[ix];
    }
   } //for ==>' '
   wkbf=wkbf.Trim();
   string[] spx2=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   ms2=spx2.Length;
   if_depxx(0);
   sfl=wkd;
   // Each target starts again from the shared sum, because CheckNumericLiteral and suji_chk_arith
   // may rewrite wkd by reference for that target's picture. A following rounded adds cb._RD=1 and
   // is stepped over.
   for(iy=0;iy<ms2;iy++) {
    int AD_GGW=0;
    wkd=sfl;
    if(iy+1<ms2&&spx2[iy+1]=="rounded") {
     AD_GGW=1;
    }
    tuka=CM_set(spx2[iy],AD_GGW,szer); //SET文からのCB_SC用フラグ処理

    CobolTranslator.Hvarsh(spx2[iy],ref wkbf);
    // A target whose picture holds x or S ends the process.
    if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
     System.Console.WriteLine("proc_add ERR! PIC? "+spx2[iy]+" "+ss);
     System.Environment.Exit(0);
    }
    int fk1=0;
    int fk2=0;
    // suji_chk_arith runs only when CheckNumericLiteral returns 0.
    int sKETA=CobolTranslator.CheckNumericLiteral(CobolTranslator.PictureClause,CobolTranslator._Type,ref fk1,ref fk2,ref wkd);
    if(sKETA==0) {
     CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref wkd);
    }
    if(wkd2[5]==0) { //add ..to
     sfg=String.Format("{0} += {1}; {2}\r\n",spx2[iy],wkd,tuka);
     sp=sp+IndentLevel1+sfg;
    } else {
     sfg=String.Format("{0} = {1}; {2}\r\n",spx2[iy],wkd,tuka);
     sp=sp+IndentLevel1+sfg;
    }
    if(AD_GGW==1) {
     iy++;
    }
   }//for
   // kbn 0 writes all lines at once; otherwise they replace ConditionBuffer.
   if(kbn==0) {
    CobolTranslator.Fwrite("w01","",sp);
   } else {
    ConditionBuffer=sp;
   }
  }

  /// <summary>
  /// SUBTRACT: the sources before from (code 2) are summed. Without GIVING each target after from
  /// gets -= that sum. With GIVING, yfbx is the token after from and each giving target gets yfbx -
  /// (sum), so "subtract a b from c giving d" gives d = c - (a + b). The starred form only prints a
  /// message when the text does not begin with *subtract.
  /// </summary>
  static private void proc_subtract(int mn,int kbn,string ss) {
   /* internal subroutine subtract_pre() */
   string tuka;
   string sfl,wkbf,wkd;
   string sfg,sp,yfbx;
   string[] spx;
   int ix,iy;
   int duf=0;
   int dux=200;
   int[] wkd1=new int[dux];
   int[] wkd2=new int[dux];
   int ms2=0;
   int sbt_len=0;
   int sbt_corr=0;
   int NPFLG=0;
   sfl=wkbf=sfg=sp=yfbx="";
   wkd="";
   int szer=0;
   if(mn>=36) {
    szer=1;
    if(ss.IndexOf("*subtract")!=0) {
     System.Console.WriteLine("proc_subtract [*subtract]???"+ss);
    }
   }
   for(ix=0;ix<dux;ix++) {
    wkd1[ix]=0;
   }
   for(ix=0;ix<dux;ix++) {
    wkd2[ix]=0;
   }
/*
 subtract a from b, c
             giving    d.
*/
     spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     ms2=spx.Length;
     sbt_corr=0;
     for(ix=0;ix<ms2;ix++) {
      if(spx[ix]=="corresponding"||spx[ix]=="corr") {
       System.Console.WriteLine("proc_subtract corresponding 変換できません"+ss);
       sbt_corr=1;
       break;
      }
      iy=VerbTables.Hadd_srh(spx[ix]);
      if(iy>0) {
       wkd1[ix]=iy;
       wkd2[iy]=ix;
      }
     } //for
     if(sbt_corr==1) {
      return;
     }
     // GIVING (code 5) moves the start of the target list and takes the minuend from the token
     // after from.
     if(wkd2[5]>0) { //from----giving  
      duf=wkd2[5];
      yfbx=spx[wkd2[2]+1];
     } else {
      duf=wkd2[2];
     }
     wkbf="";
     for(ix=1;ix<wkd2[2];ix++) {
      wkbf=wkbf+' '+spx[ix];
     }
     wkbf=wkbf.Trim();
     string[] spx2=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     NPFLG=spx2.Length;
     for(ix=0;ix<NPFLG;ix++) {
      if(ix==0) {
       wkd=spx2[ix];
      } else {
       wkd=wkd+" + "+spx2[ix];
      }
     }

     wkbf="";
     for(ix=duf+1;ix<ms2;ix++) {
      if(wkd1[ix]==8||wkd1[ix]==9||spx[ix]=="") {
       break;
      }
      if(spx[ix]=="on") {
       ;
      } else {
       wkbf=wkbf+' '+spx[ix];
      }
     } //for ==>' '
     wkbf=wkbf.Trim();
     string[] spx1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     sbt_len=spx1.Length;
     if_depxx(0);
     sfl=wkd;
     for(iy=0;iy<sbt_len;iy++) {
      int SB_GGW=0;
      wkd=sfl;
      if(iy+1<sbt_len&&spx1[iy+1]=="rounded") {
       SB_GGW=1;
      }
      tuka=CM_set(spx1[iy],SB_GGW,szer); //SET文からのCB_SC用フラグ処理
      if(wkd2[5]==0) { //SUBTRACT FROM
       CobolTranslator.Hvarsh(spx1[iy],ref wkbf);
       if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
        System.Console.WriteLine("proc_subtract ERR! PIC? "+spx1[iy]+" "+ss);
        System.Environment.Exit(0);
       }
       int fk1=0;
       int fk2=0;
       int sKETA=CobolTranslator.CheckNumericLiteral(CobolTranslator.PictureClause,CobolTranslator._Type,ref fk1,ref fk2,ref wkd);
       if(sKETA==0) {
        CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref wkd);
       }
       sfg=String.Format("{0} -= {1}; {2}\r\n",spx1[iy],wkd,tuka);
       sp=sp+IndentLevel1+sfg;
      } else {
       string ys;
       CobolTranslator.Hvarsh(spx1[iy],ref wkbf);
       if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
        System.Console.WriteLine("proc_subtract ERR! PIC? "+spx1[iy]+" "+ss);
        System.Environment.Exit(0);
       }
       ys=String.Format("{0} - ({1})",yfbx,wkd);
       CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref ys);
       sfg=String.Format("{0} = {1}; {2}\r\n",spx1[iy],ys,tuka);
       sp=sp+IndentLevel1+sfg;
      }
      if(SB_GGW==1) {
       iy++;
      }
     }//for
     if(kbn==0) {
      CobolTranslator.Fwrite("w01","",sp);
     } else {
      ConditionBuffer=sp;
     }
  }
  /// <summary>
  /// MULTIPLY: only the first token before by (code 3) is the multiplier. "multiply a by b" gives b
  /// *= a, and "multiply a by b giving c" gives c = b * a, with b taken from the token after by.
  /// </summary>
  static private void proc_multiply(int mn,int kbn,string ss) {
   /* internal subroutine multiply_pre() */
   string tuka;
   string sfl,wkbf,wkd,yfbx;
   string sfg,sp;
   string[] spx;
   int ix,iy;
   int duf=0;
   int dux=200;
   int[] wkd1=new int[dux];
   int[] wkd2=new int[dux];
   int ms2=0;
   int mlp_len=0;
   sfl=wkbf=sfg=sp=yfbx="";
   int szer=0;
   if(mn>=36) {
    szer=1;
    if(ss.IndexOf("*multiply")!=0) {
     System.Console.WriteLine("proc_multiply [*multiply]???"+ss);
    }
   }
   for(ix=0;ix<dux;ix++) {
    wkd1[ix]=0;
   }
   for(ix=0;ix<dux;ix++) {
    wkd2[ix]=0;
   }
/* MULTIPLY ***BY*** [GIVING] */
     spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     ms2=spx.Length;
     for(ix=0;ix<ms2;ix++) {
      iy=VerbTables.Hadd_srh(spx[ix]);
      if(iy>0) {
       wkd1[ix]=iy;
       wkd2[iy]=ix;
      }
     } //for

     if(wkd2[5]>0) { //"option giving
      duf=wkd2[5];
      yfbx=spx[wkd2[3]+1];
     } else {
      duf=wkd2[3];
     }
     wkbf="";
     for(ix=1;ix<wkd2[3];ix++) {
      wkbf=wkbf+' '+spx[ix];
     }
     wkbf=wkbf.Trim();
     string[] spx2=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     wkd=spx2[0];
     wkbf="";
     for(ix=duf+1;ix<ms2;ix++) {
      if(wkd1[ix]==8||wkd1[ix]==9||spx[ix]=="") {
       break;
      }
      if(spx[ix]=="on") {
       ;
      } else {
       wkbf=wkbf+' '+spx[ix];
      }
     } //for ==>' '
     wkbf=wkbf.Trim();
     string[] spx3=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     mlp_len=spx3.Length;
     if_depxx(0);
     sfl=wkd;
     for(iy=0;iy<mlp_len;iy++) {
      int MC_GGW=0;
      wkd=sfl;
      if(iy+1<mlp_len&&spx3[iy+1]=="rounded") {
       MC_GGW=1;
      }
      tuka=CM_set(spx3[iy],MC_GGW,szer); //SET文からのCB_SC用フラグ処理
      if(wkd2[5]==0) { //multiply by
       CobolTranslator.Hvarsh(spx3[iy],ref wkbf);
       if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
        System.Console.WriteLine("proc_multiply ERR! PIC? "+spx3[iy]+" "+ss);
        System.Environment.Exit(0);
       }
       int fk1=0;
       int fk2=0;
       int sKETA=CobolTranslator.CheckNumericLiteral(CobolTranslator.PictureClause,CobolTranslator._Type,ref fk1,ref fk2,ref wkd);
       if(sKETA==0) {
        CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref wkd);
       }
       sfg=String.Format("{0} *= {1}; {2}\r\n",spx3[iy],wkd,tuka);
       sp=sp+IndentLevel1+sfg;
      } else {
       string ys;
       CobolTranslator.Hvarsh(spx3[iy],ref wkbf);
       if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
        System.Console.WriteLine("proc_multiply ERR! PIC? "+spx3[iy]+" "+ss);
        System.Environment.Exit(0);
       }
       ys=String.Format("{0} * {1}",yfbx,wkd);
       CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref ys);
       sfg=String.Format("{0} = {1}; {2}\r\n",spx3[iy],ys,tuka);
       sp=sp+IndentLevel1+sfg;
      }
      if(MC_GGW==1) {
       iy++;
      }
     }//for
     if(kbn==0) {
      CobolTranslator.Fwrite("w01","",sp);
     } else {
      ConditionBuffer=sp;
     }
  }
  /// <summary>
  /// DIVIDE: spx[1] is the first operand. Without GIVING the targets follow into, and each gets /=
  /// it, so "divide a into b" gives b /= a. With GIVING, "divide a into b giving c" gives c = b / a
  /// and "divide a by b giving c" gives c = a / b. REMAINDER then adds r = b % a or r = a % b after
  /// each giving target.
  /// </summary>
  static private void proc_divide(int mn,int kbn,string ss) {
   /* internal subroutine divide_pre() */
   string tuka;
   string sfl,wkbf,wkd,yf;
   string sfg,sp,yfbx,SPbk;
   int ix,iy;
   int duf=0;
   sfl=yfbx=SPbk="";
   int dux=200;
   int[] wkd1=new int[dux];
   int[] wkd2=new int[dux];
   int ms2=0;
   int dvd_len=0;
   int szer=0;
   if(mn>=36) {
    szer=1;
    if(ss.IndexOf("*divide")!=0) {
     System.Console.WriteLine("proc_divide [*divide]???"+ss);
    }
   }
   sp="";
   for(ix=0;ix<dux;ix++) {
    wkd1[ix]=0;
   }
   for(ix=0;ix<dux;ix++) {
    wkd2[ix]=0;
   }
/*
 divide j        by      k       giving l        remainder m
 divide j        into    k       giving l
   DIVIDE ***INTO/BY*** [GIVING]
*/
     string[] spx;
     spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     ms2=spx.Length;
     for(ix=0;ix<ms2;ix++) {
      iy=VerbTables.Hadd_srh(spx[ix]);
      if(iy>0) {
       wkd1[ix]=iy;
       wkd2[iy]=ix;
      }
     } //for
     if(wkd2[5]>0) { //GIVING
      duf=wkd2[5];
      if(wkd2[3]>0) { //divide by "giving"
       yfbx=spx[wkd2[3]+1]; //divisor 
      } else if(wkd2[4]>0) { // divide into
       yfbx=spx[wkd2[4]+1]; //dividend
      }
     } else {
      duf=wkd2[4];
     }
     // The remainder target is the token after code 7.
     if(wkd2[7]>0) {
      SPbk=spx[wkd2[7]+1]; //remainder
     }

     sfl=spx[1];
     wkbf="";
     // The target list stops at remainder as well as at size-error markers.
     for(ix=duf+1;ix<ms2;ix++) {
      if(wkd1[ix]==8||wkd1[ix]==9||spx[ix]=="") {
       break;
      }
      if(spx[ix]=="on") {
       ;
      }
      else if(spx[ix]=="remainder") {
       break;
      } else {
       wkbf=wkbf+' '+spx[ix];
      }
     } //for ==>' '
     wkbf=wkbf.Trim();
     string[] spx1=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     dvd_len=spx1.Length;
     if_depxx(0);
     for(iy=0;iy<dvd_len;iy++) {
      int DV_GGW=0;
      wkd=sfl;
      yf="";
      if(iy+1<dvd_len&&spx1[iy+1]=="rounded") {
       DV_GGW=1;
      }
      tuka=CM_set(spx1[iy],DV_GGW,szer); //SET文からのCB_SC用フラグ処理
      string big=spx1[iy];
      if(wkd2[5]==0) { //divide into
       CobolTranslator.Hvarsh(big,ref yf);
       if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
        System.Console.WriteLine("proc_divide ERR! PIC? "+big+" "+ss);
        System.Environment.Exit(0);
       }
       int fk1=0;
       int fk2=0;

       int sKETA=CobolTranslator.CheckNumericLiteral(CobolTranslator.PictureClause,CobolTranslator._Type,ref fk1,ref fk2,ref wkd);
       if(sKETA==0) {
        CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref wkd);
       }
       sfg=String.Format("{0} /= {1}; {2}\r\n",big,wkd,tuka);
       sp=sp+IndentLevel1+sfg;
      } else {
       string ys;
       if(wkd2[4]>0) { // divide into ... giving
        CobolTranslator.Hvarsh(big,ref yf);
        if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
         System.Console.WriteLine("proc_divide ERR! PIC? "+big+" "+ss);
         System.Environment.Exit(0);
        }
        ys=String.Format("{0} / {1}",yfbx,wkd);
        CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref ys);
        sfg=String.Format("{0} = {1}; {2}\r\n",big,ys,tuka);
        sp=sp+IndentLevel1+sfg;
       } else if(wkd2[3]>0) { // divide by ... giving
        CobolTranslator.Hvarsh(big,ref yf);
        if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
         System.Console.WriteLine("proc_divide ERR! PIC? "+big+" "+ss);
         System.Environment.Exit(0);
        }
        ys=String.Format("{0} / {1}",wkd,yfbx);
        CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref ys);
        sfg=String.Format("{0} = {1}; {2}\r\n",big,ys,tuka);
        sp=sp+IndentLevel1+sfg;
       }
       if(wkd2[7]>0&&wkd2[4]>0) { // remainder
        tuka=CM_set(SPbk,0,szer); //SET文からのCB_SC用フラグ処理
        CobolTranslator.Hvarsh(SPbk,ref yf);
        if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
         System.Console.WriteLine("proc_divide ERR! PIC? "+SPbk+" "+ss);
         System.Environment.Exit(0);
        }
        ys=String.Format("{0} {1} {2}",yfbx,'%',wkd);
        CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref ys);
        sfg=String.Format("{0} = {1}; {2} //REMAINDER\r\n",SPbk,ys,tuka);
        sp=sp+IndentLevel1+sfg;
       } else if(wkd2[7]>0&&wkd2[3]>0) { // remainder
        tuka=CM_set(SPbk,0,szer); //SET文からのCB_SC用フラグ処理
        CobolTranslator.Hvarsh(SPbk,ref yf);
        if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
         System.Console.WriteLine("proc_divide ERR! PIC? "+SPbk+" "+ss);
         System.Environment.Exit(0);
        }
        ys=String.Format("{0} {1} {2}",wkd,'%',yfbx);
        CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref ys);
        sfg=String.Format("{0} = {1}; {2} //REMAINDER\r\n",SPbk,ys,tuka);
        sp=sp+IndentLevel1+sfg;
       }
      }//else
      if(DV_GGW==1) {
       iy++;
      }
     }//for
     if(kbn==0) {
      CobolTranslator.Fwrite("w01","",sp);
     } else {
      ConditionBuffer=sp;
     }
  }
  /// <summary>
  /// COMPUTE: after VerbTables.math_pow_zero, the tokens after code 17, up to a size-error marker
  /// (8, 9) or code 16, form the expression, and the tokens before code 17 are the targets. Each
  /// target gets "target = expression;" after the picture checks, with rounded adding cb._RD=1.
  /// </summary>
  static private void proc_compute(int mn,int kbn,string ss) {
   /* internal subroutine compute_pre() */
   string tuka;
   string wkd,wkbf;
   string sfg,sp;
   int ix;
   int iy;
   int dux=200;
   int[] wkd1=new int[dux];
   int[] wkd2=new int[dux];
   int ms2=0;
   int sp3_len=0;
   int szer=0;
   if(mn>=36) {
    szer=1;
    if(ss.IndexOf("*compute")!=0) {
     System.Console.WriteLine("proc_compute [*compute]???"+ss);
    }
   }
   sp="";
   for(ix=0;ix<dux;ix++) {
    wkd1[ix]=0;
   }
   for(ix=0;ix<dux;ix++) {
    wkd2[ix]=0;
   }
     string[] spx;
     spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     /**pow 0.0*/
     VerbTables.math_pow_zero(ref spx,spx.Length);
     wkbf=String.Join(" ",spx);
     /**pow 0.0*/

     spx=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     ms2=spx.Length;
     for(ix=0;ix<ms2;ix++) {
      iy=VerbTables.Hadd_srh(spx[ix]);
      if(iy>0) {
       wkd1[ix]=iy;
       wkd2[iy]=ix;
      }
     } //for
     wkbf="";
     for(ix=wkd2[17]+1;ix<ms2;ix++) {
      if(wkd1[ix]==8||wkd1[ix]==9||wkd1[ix]==16||spx[ix]=="") {
       break;
      }
      if(spx[ix]=="on") {
       ;
      } else {
       wkbf=wkbf+' '+spx[ix];
      }
     } //for ==>' '
     string yfbx=wkbf;
     wkbf="";
     for(ix=1;ix<wkd2[17];ix++) {
      wkbf=wkbf+' '+spx[ix];
     }
     wkbf=wkbf.Trim();
     string[] spx4=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     sp3_len=spx4.Length;
     if_depxx(0);
     for(iy=0;iy<sp3_len;iy++) {
      int CP_GGW=0;
      wkd=yfbx;
      if(iy+1<sp3_len&&spx4[iy+1]=="rounded") {
       CP_GGW=1;
      }
      tuka=CM_set(spx4[iy],CP_GGW,szer); //SET文からのCB_SC用フラグ処理

      string yf="";
      CobolTranslator.Hvarsh(spx4[iy],ref yf);
      int fk1=0;
      int fk2=0;
      if(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0) {
       System.Console.WriteLine("proc_compute ERR! PIC? "+spx4[iy]+" "+ss);
       System.Environment.Exit(0);
      }
      int sKETA=CobolTranslator.CheckNumericLiteral(CobolTranslator.PictureClause,CobolTranslator._Type,ref fk1,ref fk2,ref wkd);
      if(sKETA==0) {
       CobolTranslator.suji_chk_arith(CobolTranslator.PictureClause,CobolTranslator._Type,ref wkd);
      }
      sfg=String.Format("{0} = {1}; {2}\r\n",
       spx4[iy],wkd,tuka);
      sp=sp+IndentLevel1+sfg;
      if(CP_GGW==1) {
       iy++;
      }
     }//for
     if(kbn==0) {
      CobolTranslator.Fwrite("w01","",sp);
     } else {
      ConditionBuffer=sp;
     }
  }
  /// <summary>
  /// MOVE: the source is the single token just before to (code 1), and every token after to is a
  /// target that gets its own written line "target=source;" plus CM_set's Set call. A figurative
  /// constant among the first three tokens (Hcon_srh code 40 or more) goes through
  /// VerbTables.hyoui_const. The %Space and %Zero from INITIALIZE become " " and 0 and tag the line
  /// //INITIALIZE.
  /// </summary>
  static private void proc_move(int kbn,string ss) {
   /* internal subroutine move_pre() */
   string wkbf;
   string sfg;
   string swk="";
   int ix;
   int iy;
   int iz=100;
   int[] wkd1=new int[iz];
   int[] wkd2=new int[iz];
   int[] wkd3=new int[iz];
   ix=0;
   for(ix=0;ix<iz;ix++) {
    wkd1[ix]=wkd2[ix]=wkd3[ix]=0;
   }
   /* moveを分解 */
   string[] spx;
   int kidx;
   int mv_len=0;
   int mow=0;

   spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   mv_len=spx.Length;
   mow=0;
   ix=0;
/* move memory-area(1) TO memory-area-st  MUST ONE ELEMENT */
   for(iy=0;iy<mv_len;iy++) {
    kidx=VerbTables.Hadd_srh(spx[iy]);
    if(kidx>0) {
     wkd1[iy]=kidx;
     wkd2[kidx]=iy;
    }
    if(iy<3) {
     kidx=VerbTables.Hcon_srh(spx[iy]);
     if(kidx>=40) {
      wkd3[kidx]=iy;
      mow=1;
     }
    } //if
   } //for
   // A function reference is glued, with no spaces, into token 1 and the code positions are
   // computed again.
   if(ss.IndexOf("function")>=0) {
    sfg="";
    for(ix=1;ix<wkd2[1];ix++) {
     sfg+=spx[ix];
    }
    spx[1]=sfg;
    for(ix=2;ix<wkd2[1];ix++) {
     spx[ix]=" ";
    }
    sfg=String.Join(" ",spx);
    spx=sfg.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
    mv_len=spx.Length;
    for(ix=0;ix<iz;ix++) {
     wkd1[ix]=wkd2[ix]=wkd3[ix]=0;
    }
   /* moveを分解 */
    ix=0;
    for(iy=0;iy<mv_len;iy++) {
    kidx=VerbTables.Hadd_srh(spx[iy]);
     if(kidx>0) {
      wkd1[iy]=kidx;
      wkd2[kidx]=iy;
     }
     if(iy<3) {
      kidx=VerbTables.Hcon_srh(spx[iy]);
     
      if(kidx>=40) {
       wkd3[kidx]=iy;
      }
     } //if
    } //for
   } //function

   sfg="";
   for(ix=wkd2[1]+1;ix<mv_len;ix++) {
    sfg=sfg+' '+spx[ix];
   }
   if_depxx(0);
   wkbf=sfg;
/* move A,B,C[2] to X,Y,Z[3] */
   string[] spx2;
   int pa_len=0;
   spx2=wkbf.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   pa_len=spx2.Length;
   string yfg="";
   string sofa="";
   if(spx[wkd2[1]-1]=="%Space"||spx[wkd2[1]-1]=="%Zero") {
    if(spx[wkd2[1]-1]=="%Space") {
     spx[wkd2[1]-1]="\" \"";
    }
    if(spx[wkd2[1]-1]=="%Zero") {
     spx[wkd2[1]-1]="0";
    }
    sofa=" //INITIALIZE";
   }
   for(ix=0;ix<pa_len;ix++) {
    if(mow==1) { //zero,space
     sfg=spx[wkd2[1]-1]+" to "+spx2[ix];
     VerbTables.hyoui_const("proc_move",ref sfg);
     string[] spx1;
     spx1=sfg.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
     yfg=spx1[0];
     spx[wkd2[1]-1]=yfg;
    } //mow
/*  spx2[ix] 文字列部分参照対応 */
    if(spx2[ix].IndexOf("Substring")>=0) {
     // A target containing Substring ends the process.
     System.Console.WriteLine("proc_move ERR! 部分参照が受取側にあります! Exit! "+ss);
     System.Environment.Exit(0);
    } else {
     yfg=spx[wkd2[1]-1];
     CobolTranslator.Hvarsh(spx2[ix],ref swk);
     // Numeric targets pass the source through CheckNumericLiteral for their own picture; yfg is
     // reloaded from the source token for each target.
     if(!(CobolTranslator.PictureClause.IndexOf("x")>=0 || CobolTranslator.PictureClause.IndexOf("S")>=0)) {
      int sky=0;
      int fk2=0;
      CobolTranslator.CheckNumericLiteral(CobolTranslator.PictureClause,CobolTranslator._Type,ref sky,ref fk2,ref yfg);
     }

     string sza=CM_set(spx2[ix],0,0); //SET文からのCB_SC用フラグ処理
     sfg=String.Format("{2}{0}={1}; {3}{4}\r\n",
      spx2[ix],yfg,IndentLevel1,sza,sofa);
     CobolTranslator.Fwrite("w01","",sfg);
    }
   }
  } //pub

  /// <summary>
  /// Builds the text appended after an assignment: optional cb._RD=1; and cb._SC=1; flags, then a
  /// Set call. A plain item gives Set("x",x), and a subscripted one gives Set("t",t[i][j],i,j). A
  /// name known only to CobolTranslator.Hindex gets just the flags, and cb._SC gets nothing.
  /// </summary>
  static private string CM_set(string sp,int rd,int szer) {
   /* cb._RD, cb._SC フラグと Set() 呼び出しの生成 */
   string sset="";
   string flg="";
   string sw="";
   bool kbn;
   if(sp=="cb._SC") {
    return sset;
   }
   // rd and szer add the ROUNDED and SIZE ERROR flags in front of the Set call.
   if(rd==1) {
    flg="cb._RD=1;";
   }
   if(szer==1) {
    flg+=" cb._SC=1; ";
   }
   kbn=CobolTranslator.Hvarsh(sp,ref sw);
   // A name unknown both to Hvarsh and to CobolTranslator.Hindex ends the process.
   if(!kbn && !CobolTranslator.Hindex.ContainsKey(sp)) {
    System.Console.WriteLine("CM_set ERR! "+sp);
    System.Environment.Exit(0);
   }
   // Subscripted name: _Ocurs_set "0" means no table and ends the process; otherwise its
   // dimensions are separated by ':' and the bracket groups must match them.
   if(sp.IndexOf("[")>=0 || sp.IndexOf("]")>=0) {
    if(CobolTranslator._Ocurs_set=="0") {
     System.Console.WriteLine("CM_set ERR! 配列? "+sp);
     System.Environment.Exit(0);
    }
    int bx=sp.IndexOf("[");
    string sidx=sp.Substring(bx+1,sp.Length-bx-2);
    string sname=sp.Substring(0,bx);
    string sbr="";
    string[] sdim=sidx.Split(new string[] {"]["},System.StringSplitOptions.None);
    if(CobolTranslator._Ocurs_set.IndexOf(":")>=0) {
     string[] socc=CobolTranslator._Ocurs_set.Split(new char[] {':'});
     if(sdim.Length<socc.Length) {
      System.Console.WriteLine("CM_set ERR! 配列次元a? "+sdim.Length+' '+socc.Length+' '+CobolTranslator._Ocurs_set);
      System.Environment.Exit(0);
     }
     // More "][" pieces than dimensions means nested subscripts. Depth-0 closing brackets other
     // than the last become '^'; removing and inserting one character keeps later cut positions
     // valid. The outer brackets are dropped and the text split on "^[", so t[a[i][j]][k] with two
     // dimensions gives a[i][j] and k, and sidx becomes "a[i][j],k".
     if(sdim.Length>socc.Length) {
      sbr=sp.Substring(bx);
      int nest=0;
      int[] cut=new int[10];
      int ncut=0;
      for(int ix=0;ix<sbr.Length;ix++) {
       if(sbr[ix]=='[') {
        nest++;
       }
       if(sbr[ix]==']') {
        nest--;
       }
       if(nest==0) {
        if(ix+1<sbr.Length && sbr[ix+1]!='[') {
         System.Console.WriteLine("CM_set ERR! 配列次元b? "+sp);
         System.Environment.Exit(0);
        }
        if(ix!=sbr.Length-1) {
         cut[ncut++]=ix;
        }
       }
      }
      for(int iy=0;iy<ncut;iy++) {
       sbr=sbr.Remove(cut[iy],1);
       sbr=sbr.Insert(cut[iy],"^");
      }
      sbr=sbr.Substring(1,sbr.Length-2);
      string[] spart=sbr.Split(new string[] {"^["},System.StringSplitOptions.None);
      if(spart.Length!=socc.Length) {
       System.Console.WriteLine("CM_set ERR! 配列次元c? "+spart.Length+" "+socc.Length);
       System.Environment.Exit(0);
      }
      sidx=sbr.Replace("^[",",");
     } else {
      // Flat subscripts: t[i][j] gives "i,j".
      sidx=sidx.Replace("][",",");
     }
    } else if(sdim.Length!=1) {
     System.Console.WriteLine("CM_set ERR! 配列次元d? "+sdim.Length+" <-> 1 "+CobolTranslator._Ocurs_set);
     System.Environment.Exit(0);
    }
    // Example: t[i][j] yields Set("t",t[i][j],i,j), preceded by any flags.
    sset=String.Format("{0} Set(\"{1}\",{2},{3});",flg,sname,sp,sidx);
   } else if(!CobolTranslator.Hindex.ContainsKey(sp)) {
    sset=String.Format("{0} Set(\"{1}\",{1});",flg,sp);
   }
   return sset;
  }

  /// <summary>
  /// Appends one indented statement per target in sp2 to ssw, with kbn choosing add, subtract,
  /// multiply, divide or compute. yyb holds keyword positions as in the handlers (5 giving, 4 into,
  /// 3 by, 7 remainder). sb is the source expression, ss2 the from, into or by operand and ss4 the
  /// remainder target.
  /// </summary>
  static private void proc_rounded(int kbn,string sb,string ss2,string ss4,ref string ssw,
   int spi2,string[] sp2,int[] yya,int[] yyb) {
   /* ROUNDED 付きの算術文の出力 */
   string sv="";
   string sw;
   if_depxx(0);
   for(int ix=0;ix<spi2;ix++) {
    if(ix+1<spi2 && sv!="rounded" && sp2[ix+1]=="rounded") {
     sw=String.Format("Rud_{0}=1; //ROUNDED\r\n",sv);
     ssw=ssw+IndentLevel1+sw;
     sv=sp2[ix];
     ix++;
    } else {
     sv=sp2[ix];
    }
    if(kbn==0) { //add
     if(yyb[5]==0) {
      sw=String.Format("{0} += {1};\r\n",sv,sb);
      ssw=ssw+IndentLevel1+sw;
     } else {
      sw=String.Format("{0} = {1};\r\n",sv,sb);
      ssw=ssw+IndentLevel1+sw;
     }
    } else if(kbn==1) { //subtract
     if(yyb[5]==0) {
      sw=String.Format("{0} -= {1};\r\n",sv,sb);
      ssw=ssw+IndentLevel1+sw;
     } else {
      sw=String.Format("{0} = {1} - ({2});\r\n",sv,ss2,sb);
      ssw=ssw+IndentLevel1+sw;
     }
    } else if(kbn==2) { //multiply
     if(yyb[5]==0) {
      sw=String.Format("{0} *= {1};\r\n",sv,sb);
      ssw=ssw+IndentLevel1+sw;
     } else {
      sw=String.Format("{0} = {1} * {2};\r\n",sv,ss2,sb);
      ssw=ssw+IndentLevel1+sw;
     }
    } else if(kbn==3) { //divide
     if(yyb[5]==0) {
      sw=String.Format("{0} /= {1};\r\n",sv,sb);
      ssw=ssw+IndentLevel1+sw;
     } else {
      if(yyb[4]>0) {
       sw=String.Format("{0} = {1} / {2};\r\n",sv,ss2,sb);
       ssw=ssw+IndentLevel1+sw;
      } else if(yyb[3]>0) {
       sw=String.Format("{0} = {1} / {2};\r\n",sv,sb,ss2);
       ssw=ssw+IndentLevel1+sw;
      }
      if(yyb[7]>0 && yyb[4]>0) {
       sw=String.Format("{0} = {1} {2} {3}; //REMAINDER\r\n",ss4,ss2,'%',sb);
       ssw=ssw+IndentLevel1+sw;
      } else if(yyb[7]>0 && yyb[3]>0) {
       sw=String.Format("{0} = {1} {2} {3}; //REMAINDER\r\n",ss4,sb,'%',ss2);
       ssw=ssw+IndentLevel1+sw;
      }
     }
    } else if(kbn==4) { //compute
     sw=String.Format("{0} = {1};\r\n",sv,sb);
     ssw=ssw+IndentLevel1+sw;
    }
   }
  }

  /// <summary>
  /// Rewrites the SEARCH (kb 2) or EVALUATE (kb 1) blocks of a sentence. Each round counts openers
  /// and end tokens, allowing one more opener than end tokens for a block closed by the sentence
  /// end. It takes the last opener of the wanted kind before the first matching end, converts that
  /// span and joins head, body and tail again. The rounds stop when no opener of that kind is
  /// found.
  /// </summary>
  static private void srh_con(int kb,ref string ss) {
   /* SEARCH(kb=2), EVALUATE(kb=1) の範囲を切り出して変換 */
   int ix,kx;
   int[] kind=new int[MaxTokens];
   int[] kpos=new int[20];
   int[] kcnt=new int[20];
   int[] bgn=new int[300];
   int[] end=new int[300];
   int nbgn,nend,st,ed,sall;
   int nsrch,neval,nesrch,neeval;
   int sflg,eflg;
   string shead,sbody,stail,sx;
   int spi=0;
   Srch_idx=0;
   nsrch=neval=nesrch=neeval=0;
   sx=ss;
   while(true) {
    string[] spx=sx.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
    spi=spx.Length;
    if(spi>=MaxTokens) {
     System.Console.WriteLine("srh_con search,evaluate ERR! spi="+spi);
     System.Environment.Exit(0);
    }
    for(ix=0;ix<MaxTokens;ix++) {
     kind[ix]=0;
    }
    for(ix=0;ix<20;ix++) {
     kpos[ix]=kcnt[ix]=0;
    }
    for(ix=0;ix<300;ix++) {
     bgn[ix]=end[ix]=-1;
    }
    nbgn=nend=0;
    for(ix=0;ix<spi;ix++) {
     kx=VerbTables.Srhcon_srh(spx[ix]);
     if(kx>0) {
      kind[ix]=kx;
      kpos[kx]=ix;
      kcnt[kx]++;
      if(kx==1) { //search
       bgn[nbgn++]=ix;
       nsrch++;
      }
      if(kx==6) { //end-search
       end[nend++]=ix;
       nesrch++;
      }
      if(kx==7) { //evaluate
       bgn[nbgn++]=ix;
       neval++;
      }
      if(kx==8) { //end-evaluate
       end[nend++]=ix;
       neeval++;
      }
     }
    }
    // Counts that differ by more than one end the process.
    if(nsrch!=nesrch && nsrch!=nesrch+1) {
     System.Console.WriteLine("srh_con search,evaluate ERR! SEARCH 変換処理できません"+nsrch+" "+nesrch);
     System.Environment.Exit(0);
    }
    if(neval!=neeval && neval!=neeval+1) {
     System.Console.WriteLine("srh_con search,evaluate ERR! EVALUATE 変換処理できません"+neval+" "+neeval);
     System.Environment.Exit(0);
    }
    if(nbgn!=nend && nbgn!=nend+1) {
     System.Console.WriteLine("srh_con search,evaluate ERR! 変換処理できません");
     System.Environment.Exit(0);
    }
    st=ed=-1;
    sflg=eflg=0;
    for(ix=0;ix<spi;ix++) {
     if(kb==2 && kind[ix]==1) {
      st=ix;
      sflg=1;
      eflg=0;
     } else if(kb==1 && kind[ix]==7) {
      st=ix;
      eflg=1;
      sflg=0;
     } else {
      if(kb==2 && sflg==1 && kind[ix]==6) {
       ed=ix;
       break;
      }
      if(kb==1 && eflg==1 && kind[ix]==8) {
       ed=ix;
       break;
      }
     }
    }
    if(st<0) {
     break;
    }
    if(st>=0 && ed<0) {
     ed=spi-1;
    }
    shead="";
    for(ix=0;ix<st;ix++) {
     shead=shead+' '+spx[ix];
    }
    sbody="";
    sall=0;
    for(ix=st;ix<=ed;ix++) {
     // search directly followed by all (code 2) selects the binary-search form.
     if(ix+1<=ed && kind[ix]==1 && kind[ix+1]==2) { //search all
      sall=1;
     }
     sbody=sbody+' '+spx[ix];
    }
    stail="";
    for(ix=ed+1;ix<spi;ix++) {
     stail=stail+' '+spx[ix];
    }
    sbody=sbody.Trim();
    if(kb==1 && eflg==1) {
     // EVALUATE goes through proc_evaluateCHK first, to merge WHENs that have no statements.
     proc_evaluateCHK(1,ref sbody);
     proc_evaluate(1,ref sbody);
    } else if(kb==2 && sflg==1 && sall==1) {
     proc_search_all(1,ref sbody);
    } else if(kb==2 && sflg==1 && sall==0) {
     proc_searchB(1,ref sbody);
    } else {
     System.Console.WriteLine("srh_con search,evaluate ERR! 変換処理できません");
     System.Environment.Exit(0);
    }
    sx=shead;
    sx=sx+' '+sbody;
    sx=sx+' '+stail;
   }
   ss=sx;
  }

  /// <summary>
  /// SEARCH ALL becomes one if on Array.BinarySearch: "search all t at end X when k[i] = v S" gives
  /// "if (i=Array.BinarySearch(k,v)+1) &gt; 0 S else X end_if". BinarySearch returns a negative
  /// number when v is absent, so i is positive only on a hit and then holds the 1-based position.
  /// The table must be one-dimensional, the key listed as ascending under it in
  /// CobolTranslator.Hascend, and the subscript the table's index name.
  /// </summary>
  static private void proc_search_all(int kbn,ref string ss) {
   /* SEARCH ALL を二分探索の if 文に変換 */
   string swk="",stbl,sout="",sdep="",swhen="",send="";
   int ix,kx,iw,inx,iand;
   int nkey=0;
   int[] kind=new int[500];
   int[] kpos=new int[500];
   string[] skey=new string[15];
   string[] sval=new string[15];
   bool kbn2;
   int spi=0;
   int nterm=0;
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   ss=String.Join(" ",spx);
   ss=ss.Replace(" at "," ");
   ss=ss.Replace(" is "," ");
   ss=ss.Replace(" sentence "," ");
   ss=ss.Replace(" equal to "," = ");
   ss=ss.Replace(" equal "," = ");
   for(ix=0;ix<500;ix++) {
    kind[ix]=kpos[ix]=0;
   }
   spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi=spx.Length;
   for(ix=0;ix<spi;ix++) {
    kx=VerbTables.Srhcon_srh(spx[ix]);
    if(kx>0) {
     kind[ix]=kx;
     kpos[kx]=ix;
    }
   }
   if(kpos[9]>0) {
    System.Console.WriteLine("proc_search_all ERR! ＡＮＤ、複合条件は変換できません！ "+ss);
    System.Environment.Exit(0);
   }
   if(kind[0]!=1 || kind[1]!=2) {
    System.Console.WriteLine("proc_search_all ERR! 00 "+ss);
    System.Environment.Exit(0);
   }
   stbl=spx[kpos[2]+1];
   kbn2=CobolTranslator.Hvarsh(stbl,ref swk);
   string socc="";
   if(!kbn2) {
    System.Console.WriteLine("proc_search_all ERR! SEARCH テーブル名なし "+ss);
    System.Environment.Exit(0);
   } else {
    if(CobolTranslator._Ocurs_set=="0") {
     System.Console.WriteLine("proc_search_all ERR! SEARCH 配列でない！ "+ss);
     System.Environment.Exit(0);
    }
    if(CobolTranslator._Ocurs_set.IndexOf(":")>=0) {
     System.Console.WriteLine("proc_search_all ERR! SEARCH ２次元以上のテーブル、変換できません！ "+ss);
     System.Environment.Exit(0);
    }
    socc=CobolTranslator._Ocurs_set;
   }
   // The AT END text runs from after the at-end token to just before when.
   if(kpos[4]>0) { //at end
    send=String.Join(" ",spx,kpos[4]+1,kpos[5]-1-(kpos[4]+1)+1);
   }
   int ist=0;
   iw=inx=0;
   if(kpos[9]>0) {
    ist=kpos[9]+1;
   } else {
    ist=kpos[5]+1;
   }
   // swhen is the statement text from the first verb after when up to next or end_search.
   for(ix=ist;ix<spi;ix++) {
    if(inx==0) {
     kx=VerbTables.Hyop_srh(spx[ix]);
     if(kx>0 && kx<80) {
      inx=ix;
      continue;
     }
    }
    if(spx[ix]=="next") {
     iw=ix;
     break;
    }
    if(spx[ix]=="end_search") {
     iw=ix;
     break;
    }
   }
   if(inx>0) {
    swhen=String.Join(" ",spx,inx,iw-1-inx+1);
   }
   string sidx="";
   // The index name is the Hindex key whose value mentions the table and contains ":0".
   foreach(string skx in CobolTranslator.Hindex.Keys) {
    string sv=(string)CobolTranslator.Hindex[skx];
    if(sv.IndexOf(stbl)>=0 && sv.IndexOf(":0")>=0) {
     sidx=skx;
     break;
    }
   }
   int iz=kpos[5]+2;
   if(kind[iz]!=11) {
    System.Console.WriteLine("proc_search_all ERR! whenの後のデータ名１？ "+ss);
    System.Environment.Exit(0);
   }
   skey[0]=spx[kpos[5]+1];
   string[] sbr=skey[0].Split(new char[] {'['});
   string[] sbr2=sbr[1].Split(new char[] {']'});
   // A "-1" inside the subscript is dropped before it is compared with the index name.
   if(sbr2[0].IndexOf("-1")>=0) {
    sbr2[0]=sbr2[0].Replace("-1","");
   }
   if(sbr2[0]!=sidx) {
    System.Console.WriteLine("proc_search_all ERR! 指標名？ "+sbr2[0]+" "+sidx);
    System.Environment.Exit(0);
   }
   skey[0]=sbr[0];
   iw=0;
   iand=0;
   for(ix=iz+1;ix<spi;ix++) {
    if(kpos[9]==0) {
     if(spx[ix]=="next") {
      iw=ix;
      break;
     }
     kx=VerbTables.Hyop_srh(spx[ix]);
     if(kx<=0 || kx>=80) {
      continue;
     }
     iw=ix;
     break;
    }
    if(spx[ix]=="and") {
     iw=ix;
     iand=ix;
     break;
    }
   }
   if(iw==iz+2) {
    sval[0]=spx[iz+1];
   }
   if(iw>iz+2) {
    sval[0]=String.Join(" ",spx,iz+1,iw-(iz+1)+1);
   }
   if(kpos[9]>0) {
    iw=0;
    for(ix=iand+1;ix<spi;ix++) {
     if(spx[ix]=="end_search") {
      iw=ix;
      break;
     }
     if(spx[ix]=="next") {
      iw=ix;
      break;
     }
     kx=VerbTables.Hyop_srh(spx[ix]);
     if(kx>0 && kx<80) {
      iw=ix;
      break;
     }
    }
    swk=String.Join(" ",spx,iand+1,iw-1-(iand+1)+1);
    string[] sterm=swk.Split(new string[] {"and","="},System.StringSplitOptions.RemoveEmptyEntries);
    nterm=sterm.Length;
    nkey=1;
    for(ix=0;ix<nterm;ix+=2) {
     skey[nkey]=sterm[ix];
     sbr=skey[nkey].Split(new char[] {'['});
     skey[nkey]=sbr[0].Trim();
     sval[nkey++]=sterm[ix+1].Trim();
    }
   }
   kbn2=CobolTranslator.Hvarsh(skey[0],ref swk);
   if(!kbn2) {
    System.Console.WriteLine("proc_search_all ERR! SEARCH テーブル名なし "+skey[0]);
    System.Environment.Exit(0);
   } else {
    if(CobolTranslator._Ocurs_set=="0") {
     System.Console.WriteLine("proc_search_all ERR! SEARCH 配列でない！ "+skey[0]);
     System.Environment.Exit(0);
    }
    if(CobolTranslator._Ocurs_set.IndexOf(":")>=0) {
     System.Console.WriteLine("proc_search_all ERR! SEARCH ２次元以上のテーブル、変換できません！ "+skey[0]);
     System.Environment.Exit(0);
    }
    if(socc!=CobolTranslator._Ocurs_set) {
     System.Console.WriteLine("proc_search_all ERR! 次元 "+skey[0]);
     System.Environment.Exit(0);
    }
    if(!CobolTranslator.Hascend.ContainsKey(skey[0])) {
     System.Console.WriteLine("proc_search_all ERR! Hascend[]にない！ "+skey[0]);
     System.Environment.Exit(0);
    }
    string sasc=(string)CobolTranslator.Hascend[skey[0]];
    string[] spa=sasc.Split(new char[] {':'});
    if(spa[0]!=stbl) {
     System.Console.WriteLine("proc_search_all ERR! 同じ所属でない？ "+stbl+" "+skey[0]);
     System.Environment.Exit(0);
    }
    if(spa[1]!="a") {
     System.Console.WriteLine("proc_search_all ERR! 昇順でない？ "+stbl+" "+skey[0]);
     System.Environment.Exit(0);
    }
    if_depth(0,ref sdep,IfDepth);
    sout=String.Format("{0}if ({3}=Array.BinarySearch({1},{2})+1) > 0 ",sdep,skey[0],sval[0],sidx);
   }
   if(nkey>0) {
    for(ix=1;ix<nkey;ix++) {
     kbn2=CobolTranslator.Hvarsh(skey[ix],ref swk);
     if(!kbn2) {
      System.Console.WriteLine("proc_search_all ERR! SEARCH テーブル名なし ["+skey[ix]+"]");
      System.Environment.Exit(0);
     } else {
      if(CobolTranslator._Ocurs_set=="0") {
       System.Console.WriteLine("proc_search_all ERR! SEARCH 配列でない！ "+skey[ix]);
       System.Environment.Exit(0);
      }
      if(CobolTranslator._Ocurs_set.IndexOf(":")>=0) {
       System.Console.WriteLine("proc_search_all ERR! SEARCH ２次元以上のテーブル、変換できません！ "+skey[ix]);
       System.Environment.Exit(0);
      }
      if(socc!=CobolTranslator._Ocurs_set) {
       System.Console.WriteLine("proc_search_all ERR! 次元 "+skey[ix]);
       System.Environment.Exit(0);
      }
      if(!CobolTranslator.Hascend.ContainsKey(skey[ix])) {
       System.Console.WriteLine("proc_search_all ERR! Hascend[]にない！ "+skey[ix]);
       System.Environment.Exit(0);
      }
      string sasc=(string)CobolTranslator.Hascend[skey[ix]];
      string[] spa=sasc.Split(new char[] {':'});
      if(spa[0]!=stbl) {
       System.Console.WriteLine("proc_search_all ERR! 同じ所属でない？ "+stbl+" "+skey[ix]);
       System.Environment.Exit(0);
      }
      if(spa[1]!="a") {
       System.Console.WriteLine("proc_search_all ERR! 昇順でない？ "+stbl+" "+skey[ix]);
       System.Environment.Exit(0);
      }
      swk=String.Format("and Array.BinarySearch({0},{1}) >= 0 ",skey[ix],sval[ix]);
      sout+=swk;
     }
    }
   }
   if(swhen!="") {
    sout=sout+" "+swhen;
   }
   if(send!="") {
    sout=sout+" else "+send;
   }
   sout+=" end_if";
   ss=sout;
  }

  /// <summary>
  /// Serial SEARCH: stores a while (true) header in Srch and returns tokens that refer to it. For
  /// "search t when k[i] = 1 move 1 to f end_search", with index i and _Ocurs_set 10, it returns
  /// "*search idx=0 if i &gt; 10 *last end_if if k[i] = 1 move 1 to f *last end_if add 1 to i
  /// end_if". The loop stops past the table end, each WHEN ends with *last, and otherwise the index
  /// is stepped.
  /// </summary>
  static private void proc_searchB(int kbn,ref string ss) {
   /* SEARCH を while ループに変換 */
   string swk="",sbody,sw,stbl,sidx="",send="";
   int ix,kx,iat,iwhen,iend;
   int[] kind=new int[500];
   int[] kpos=new int[500];
   int[] kcnt=new int[500];
   bool kbn2;
   int spi=0;
   ss=ss.Replace(" at "," ");
   ss=ss.Replace(" sentence "," ");
   for(ix=0;ix<500;ix++) {
    kind[ix]=kpos[ix]=kcnt[ix]=0;
   }
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi=spx.Length;
   for(ix=0;ix<spi;ix++) {
    kx=VerbTables.Hsch_srh(spx[ix]);
    if(kx>0) {
     kind[ix]=kx;
     kpos[kx]=ix;
     kcnt[kx]++;
    }
   }
   stbl=spx[kpos[1]+1];
   kbn2=CobolTranslator.Hvarsh(stbl,ref swk);
   if(!kbn2) {
    System.Console.WriteLine("proc_searchB ERR! SEARCH 表:配列名なし ["+stbl+"]");
    System.Environment.Exit(0);
   } else {
    if(CobolTranslator._Ocurs_set=="0") {
     System.Console.WriteLine("proc_searchB ERR! SEARCH 配列でない！ "+stbl);
     System.Environment.Exit(0);
    }
    if(CobolTranslator._Ocurs_set.IndexOf(":")>=0) {
     System.Console.WriteLine("proc_searchB ERR! SEARCH ２次元以上の表、変換できません！ "+stbl);
     System.Environment.Exit(0);
    }
   }
   if_depxx(0);
   sw=String.Format("{0}while (true) //SEARCH {1}\r\n{0}~\r\n",IndentLevel0,stbl);
   sw=sw.Replace("~","{");
   Srch[Srch_idx]="";
   kx=Srch_idx;
   Srch[Srch_idx++]=sw;
   swk="";
   sw=String.Format(" *search idx={0:D} ",kx);
   swk=sw;
   if(kpos[2]>0) { //varying
    sidx=spx[kpos[2]+1];
   } else {
    // Without VARYING the index name comes from Hindex, as in proc_search_all.
    foreach(string skx in CobolTranslator.Hindex.Keys) {
     string sv=(string)CobolTranslator.Hindex[skx];
     if(sv.IndexOf(stbl)>=0 && sv.IndexOf(":0")>=0) {
      sidx=skx;
      break;
     }
    }
   }
   iat=0;
   iwhen=-1;
   // A when must exist; an at-end token (kind 4) before it is optional.
   for(ix=2;ix<spi;ix++) {
    if(kind[ix]==4) { //at end
     iat=ix;
    } else if(kind[ix]==5) { //when
     iwhen=ix;
     break;
    }
   }
   if(iwhen==-1) {
    System.Console.WriteLine("proc_searchB ERR! SEARCH ！ "+ss);
    System.Environment.Exit(0);
   }
   // The AT END statements run from the at-end token to just before when and go inside the bounds
   // test, before *last.
   if(iat>0) {
    iend=-1;
    for(ix=iat+1;ix<spi;ix++) {
     if(kind[ix]==5) {
      iend=ix-1;
      break;
     }
     send=send+' '+spx[ix];
    }
    if(iend==-1) {
     System.Console.WriteLine("proc_searchB ERR! SEARCH ！ "+ss);
     System.Environment.Exit(0);
    }
    send=send.Trim();
    sw=String.Format(" if {0} > {1} {2} *last end_if",sidx,CobolTranslator._Ocurs_set,send);
    swk+=sw;
   }
   if(iat==0) {
    sw=String.Format(" if {0} > {1} *last end_if",sidx,CobolTranslator._Ocurs_set);
    swk+=sw;
   }
   iat=0;
   sbody="";
   // The first WHEN opens with if; later ones close the previous branch with *last and open Elsif.
   for(ix=iwhen;ix<spi;ix++) {
    if(kind[ix]==6) {
     break;
    }
    if(iat==0 && kind[ix]==5) {
     iat=1;
     sw=" if";
     sbody+=sw;
    } else if(iat==1 && kind[ix]==5) {
     sw=" *last Elsif";
     sbody+=sw;
    } else {
     sbody=sbody+' '+spx[ix];
    }
   }
   swk+=sbody;
   sw=" *last end_if";
   swk+=sw;
   sw=String.Format(" add 1 to {0} end_if",sidx);
   swk+=sw;
   ss=swk;
  }

  /// <summary>
  /// Closes a SEARCH loop block at the IfDepth indentation.
  /// </summary>
  static private void proc_end_search(int kbn, string ss) {
   string wk1;
   string sx="";
   if_depth(0,ref sx,IfDepth);
   wk1=sx+"}\r\n";
   CobolTranslator.Fwrite("w01","",wk1);
  }

  /// <summary>
  /// Writes the stored while header whose number follows idx= in the statement; a missing idx= ends
  /// the process, and a non-numeric one throws from int.Parse.
  /// </summary>
  static private void proc_search(int kbn, string ss) {
   /* SEARCH の while 文の書き出し */
   string sw;
   string sidx="";
   int ix,fnd;
   int spi=0;
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi=spx.Length;
   fnd=0;
   for(ix=0;ix<spi;ix++) {
    if(spx[ix].IndexOf("idx=")>=0) {
     sidx=spx[ix].Replace("idx=","");
     fnd=1;
     break;
    }
   }
   if(fnd==0) {
    System.Console.WriteLine("proc_search ERR! "+ss);
    System.Environment.Exit(0);
   }
   fnd=int.Parse(sidx);
   sw=Srch[fnd];
   CobolTranslator.Fwrite("w01","",sw);
  }

  /// <summary>
  /// Checks EVALUATE and merges WHENs. Subjects are counted from the also words before the first
  /// when. With a single subject, a when that directly follows another when with no statement
  /// between becomes or, so "when 1 when 2 move ..." becomes "when 1 or 2 move ...". A WHEN with
  /// more also-separated objects than subjects ends the process.
  /// </summary>
  static private void proc_evaluateCHK(int kbn,ref string ss) {
   /* EVALUATE の検査と 文のない WHEN の結合 (when 1 when 2 -> when 1 or 2) */
   int ix,kx,iw,stm,nsubj,nobj;
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   int spi=spx.Length;
   nsubj=1;
   for(ix=1;ix<spi;ix++) {
    if(spx[ix]=="when") {
     break;
    }
    if(spx[ix]=="also") {
     nsubj++;
    }
   }
   iw=-1;
   stm=0;
   nobj=1;
   for(;ix<spi;ix++) {
    if(spx[ix]=="when") {
     if(iw>=0 && stm==0 && nsubj==1) {
      spx[ix]="or";
     } else {
      nobj=1;
     }
     iw=ix;
     stm=0;
     continue;
    }
    // A verb below 80 marks the start of the WHEN's statements.
    kx=VerbTables.Hyop_srh(spx[ix]);
    if(kx>0 && kx<80) {
     stm=1;
    }
    if(stm==0 && spx[ix]=="also") {
     nobj++;
     if(nobj>nsubj) {
      System.Console.WriteLine("proc_evaluateCHK ERR! "+ss);
      System.Environment.Exit(0);
     }
    }
   }
   ss=String.Join(" ",spx);
  }

  /// <summary>
  /// Turns EVALUATE into if/Elsif/else tokens. Subjects split on also, WHEN groups on when, and
  /// objects again on also. Objects join with and, OTHER gives else, ANY adds nothing, and TRUE or
  /// FALSE on one side uses the other side as the condition. "evaluate a when 1 thru 5 S when other
  /// T" yields "if ( a &gt;= 1 and &lt;= 5 ) S else T end_if", and proc_if later fills in the
  /// subject missing after and.
  /// </summary>
  static private void proc_evaluate(int kbn,ref string ss) {
   /* EVALUATE を if/Elsif/else に変換 */
   string swk="",sobj,sstm="",scond="";
   int ix,iy,iv,iw,kx,ihit,spi,nwhen,nalso,nv;
   int andf;
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi=spx.Length;
   iw=0;
   for(ix=0;ix<spi;ix++) {
    if(spx[ix]=="when") {
     iw=ix;
     break;
    }
   }
   for(ix=0;ix<iw;ix++) {
    if(ix==0) {
     swk=spx[ix];
    } else {
     swk=swk+' '+spx[ix];
    }
   }
   sobj=swk.Replace("evaluate","");
   string[] salso=new string[] {"also"};
   string[] ssubj=sobj.Split(salso,System.StringSplitOptions.RemoveEmptyEntries);
   for(ix=iw+1;ix<spi;ix++) {
    // The text after the first when is rebuilt so that it can be split into WHEN groups.
    if(ix==iw+1) {
     swk=spx[ix];
    } else {
     swk=swk+' '+spx[ix];
    }
   }
   string[] swhen=swk.Split(new string[] {"when"},System.StringSplitOptions.RemoveEmptyEntries);
   nwhen=swhen.Length;
   swk="if ";
   for(ix=0;ix<nwhen;ix++) {
    string[] sobjs=swhen[ix].Split(salso,System.StringSplitOptions.RemoveEmptyEntries);
    nalso=sobjs.Length;
    andf=0;
    for(iy=0;iy<nalso;iy++) {
     if(iy==nalso-1) { //最後の選択対象の後に文
      string[] spv=sobjs[iy].Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
      nv=spv.Length;
      ihit=9999;
      kx=0;
      for(iv=0;iv<nv;iv++) {
       kx=VerbTables.Hyop_srh(spv[iv]);
       if(kx>0 && kx<80) {
        ihit=iv;
        break;
       }
      }
      if(ihit==9999) {
       scond=sobjs[iy];
       sstm="";
      } else {
       for(iv=0;iv<ihit;iv++) {
        if(iv==0) {
         scond=spv[iv];
        } else {
         scond=scond+' '+spv[iv];
        }
       }
       for(iv=ihit;iv<nv;iv++) {
        if(iv==ihit) {
         sstm=spv[iv];
        } else {
         sstm=sstm+' '+spv[iv];
        }
       }
      }
     } else {
      scond=sobjs[iy];
      sstm="";
     }
     ssubj[iy]=ssubj[iy].Trim();
     scond=scond.Trim();
     if(scond=="other") {
      swk+=" else ";
     } else if(ix>0 && iy==0) {
      swk+=" Elsif ";
     }
     if(andf==1 && scond!="any") {
      swk+=" and ";
     }
     if(scond!="other" && scond!="any") {
      if(ssubj[iy]=="true") {
       swk+=" ( ";
       swk+=scond;
       swk+=" )";
       andf=1;
      } else if(ssubj[iy]=="false") {
       swk+=" not ( ";
       swk+=scond;
       swk+=" )";
       andf=1;
      } else if(scond=="true") {
       swk+=" ( ";
       swk+=ssubj[iy];
       swk+=" )";
       andf=1;
      } else if(scond=="false") {
       swk+=" not ( ";
       swk+=ssubj[iy];
       swk+=" )";
       andf=1;
      } else if(scond.IndexOf(" thru ")>=0 || scond.IndexOf(" through ")>=0) {
       swk+="( ";
       swk=swk+ssubj[iy]+' ';
       string[] sthru=scond.Split(new string[] {"thru","through"},System.StringSplitOptions.RemoveEmptyEntries);
       swk=swk+" >= "+sthru[0];
       swk=swk+" and <= "+sthru[1];
       swk+=" )";
       andf=1;
      } else {
       swk+=ssubj[iy];
       swk=swk+" = "+scond;
       andf=1;
      }
     }
    }
    if(sstm.Length>0) {
     swk=swk+' '+sstm;
    }
   }
   ss=swk;
   // An explicit end_evaluate becomes end_if; otherwise end_if is appended.
   if(ss.IndexOf(" end_evaluate")>=0) {
    ss=ss.Replace(" end_evaluate"," end_if");
    return;
   }
   ss=ss+" end_if";
  }

  /// <summary>
  /// PERFORM: Hperf_srh codes fill kind and kpos, and fpos, bpos and upos keep the FROM, BY and
  /// UNTIL positions for VARYING (slot 0) and each AFTER (slot 1 and up). The forms are a plain
  /// call, an endless loop (codes 11, 12), TIMES (2), UNTIL (6) and VARYING (7, 8, 9). With a
  /// procedure name, perf_sub_name registers it and call and closing are written now; otherwise the
  /// closing is pushed on Utn.
  /// </summary>
  static private void proc_perform(int kbn,string ss) {
   /* PERFORM を呼び出し・ループ文に変換 */
   string work="";
   string sw,sout;
   string sname="";
   string svar,sfrom,sby,scond,sset;
   string[] sclose=new string[10];
   string safter_call="";
   string safter_end="";
   int nclose,ix,iy;
   int NKOMOKU=150;
   int kx,nafter,test_after,rend,called;
   int[] kind=new int[NKOMOKU];
   int[] kpos=new int[NKOMOKU];
   int[] apos=new int[NKOMOKU];
   int[] fpos=new int[NKOMOKU];
   int[] bpos=new int[NKOMOKU];
   int[] upos=new int[NKOMOKU];
   sout="";
   for(ix=0;ix<NKOMOKU;ix++) {
    kind[ix]=kpos[ix]=apos[ix]=0;
   }
   for(ix=0;ix<10;ix++) {
    sclose[ix]="";
   }
   nafter=test_after=0;
   nclose=0;
   ss=ss.TrimStart();
   ss=ss.Replace(" with "," ");
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   int spi=spx.Length;
   for(ix=0;ix<spi;ix++) {
    kx=VerbTables.Hperf_srh(spx[ix]);
    if(kx>0) {
     kind[ix]=kx;
     kpos[kx]=ix;
     // Positions met after varying but before the first after belong to slot 0.
     if(nafter==0 && kpos[7]>0 && kx==8) {
      fpos[nafter]=ix;
     } else if(nafter==0 && kpos[7]>0 && kx==9) {
      bpos[nafter]=ix;
     } else if(nafter==0 && kpos[7]>0 && kx==6) {
      upos[nafter]=ix;
     }
     if(kpos[7]>0 && kx==5) { //after
      nafter++;
      apos[nafter]=ix;
     } else if(nafter>0 && kx==8) {
      fpos[nafter]=ix;
     } else if(nafter>0 && kx==9) {
      bpos[nafter]=ix;
     } else if(nafter>0 && kx==6) {
      upos[nafter]=ix;
     }
    }
   }
   // test followed by after (code 5) makes the loop test-after.
   if(kpos[3]>0 && kind[kpos[3]+1]==5) { //test after
    test_after=1;
   }
   if(spx[spi-1]=="") {
    spi--;
   }
   // Both IndentLevel0 and IndentLevel1 become 2*(IfDepth+1) spaces here.
   if_depth(1,ref IndentLevel0,IfDepth);
   if_depth(1,ref IndentLevel1,IfDepth);
   called=0;
   Tetu=0;
   // With no loop code, "perform p" writes _p();, and "perform p thru q" registers q as the THRU
   // end first. A bare perform writes nothing.
   if(kpos[2]==0 && kpos[3]==0 && kpos[4]==0 && kpos[5]==0 && kpos[6]==0
    && kpos[7]==0 && kpos[8]==0 && kpos[9]==0 && kpos[11]==0 && kpos[12]==0) {
    /* 単純 PERFORM */
    if(spi!=1) {
     if(kpos[1]==0) {
      Tetu=1;
     } else {
      Tetu=1;
      perf_sub_name(1,spx[3],ref work);
     }
     perf_sub_name(0,spx[1],ref work);
     sw=RoutineNames[Rtn_idx]+"();\r\n";
     sout=sout+IndentLevel1+sw;
     called=1;
    }
   } else if(kpos[11]>0 && kpos[12]>0) {
    /* 無限ループ */
    sw=IndentLevel0+"while (true)\r\n"+IndentLevel0+"{\r\n";
    // The endless loop is opened now, and its closing brace waits on Utn because Tetu is set to 1,
    // not 2.
    sout+=sw;
    sw=IndentLevel0+"}\r\n";
    Tetu=1;
    if(Tetu==2) {
     sout+=sw;
    } else {
     Utn[++Utn_idx]=sw;
    }
   } else if(kpos[2]>0 && kpos[3]==0 && kpos[4]==0 && kpos[5]==0 && kpos[6]==0
    && kpos[7]==0 && kpos[8]==0 && kpos[9]==0) {
    /* PERFORM n TIMES */
    work="";
    if(kpos[1]>0) {
     for(ix=4;ix<kpos[2];ix++) {
      work=work+spx[ix]+' ';
     }
    } else {
     for(ix=1;ix<kpos[2];ix++) {
      work=work+spx[ix]+' ';
     }
    }
    work=work.Trim();
    string[] stms=work.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
    int ntms=stms.Length;
    // "perform 3 times" opens a counted loop, for (int p0_idx=0;p0_idx <3;p0_idx++), and leaves
    // its closing on Utn. "perform p 3 times" writes the loop with _p(); inside, taking the last
    // count token, and closes it at once.
    if(kpos[1]==0 && ntms==1) {
     sw=String.Format("{0}for (int p{1}_idx=0;p{1}_idx <{2};p{1}_idx++)\r\n{0}~\r\n",
      IndentLevel0,Perf_idx,stms[0]);
     sw=sw.Replace("~","{");
     sout+=sw;
     Perf_idx++;
    } else {
     if(kpos[1]==0) {
      Tetu=1;
     } else {
      Tetu=1;
      perf_sub_name(1,spx[3],ref work);
     }
     perf_sub_name(0,spx[1],ref work);
     sw=String.Format("{0}for (int p{1}_idx=0;p{1}_idx <{2};p{1}_idx++)\r\n{0}~\r\n{3}{4}();\r\n",
      IndentLevel0,Perf_idx,stms[ntms-1],IndentLevel1,RoutineNames[Rtn_idx]);
     sw=sw.Replace("~","{");
     sout+=sw;
     called=1;
     Perf_idx++;
    }
    sw=IndentLevel0+"}\r\n";
    if(Tetu==2) {
     sout+=sw;
    } else {
     Utn[++Utn_idx]=sw;
    }
   } else if(kpos[6]>0 && kpos[7]==0 && kpos[8]==0 && kpos[9]==0) {
    /* PERFORM UNTIL */
    work="";
    for(ix=kpos[6]+1;ix<spi;ix++) {
     work=work+spx[ix]+' ';
    }
    // proc_if in mode 2 leaves the parenthesised condition in ConditionBuffer.
    ConditionBuffer="";
    proc_if(2,work);
    // UNTIL directly after perform (or after test) means an inline loop: test-after gives do{ ...
    // }while (!cond); and otherwise while (!cond) {, with the closing pushed on Utn. With a
    // procedure name the call goes inside and the loop is closed at once, so "perform p until x >
    // 5" writes while (!(x > 5)) { _p(); }.
    if(kpos[3]==1 || kpos[6]==1) {
     if(kpos[3]>0 && kpos[5]>0) {
      sw=IndentLevel0+"do{\r\n";
      sout+=sw;
      sw=IndentLevel0+"}while (!"+ConditionBuffer+");\r\n";
      if(Tetu==2) {
       sout+=sw;
      } else {
       Utn[++Utn_idx]=sw;
      }
     } else {
      sw=IndentLevel0+"while (!"+ConditionBuffer+")\r\n"+IndentLevel0+"{\r\n";
      sout+=sw;
      sw=IndentLevel0+"}\r\n";
      if(Tetu==2) {
       sout+=sw;
      } else {
       Utn[++Utn_idx]=sw;
      }
     }
    } else {
     if(kpos[1]==0) {
      Tetu=1;
     } else {
      Tetu=1;
      perf_sub_name(1,spx[3],ref work);
     }
     perf_sub_name(0,spx[1],ref work);
     if(kpos[3]>0 && kpos[5]>0) {
      sw=IndentLevel0+"do{\r\n"+IndentLevel1+RoutineNames[Rtn_idx]+"();\r\n";
      sout+=sw;
      called=1;
      sw=IndentLevel0+"}while (!"+ConditionBuffer+");\r\n";
      sout+=sw;
     } else {
      sw=String.Format("{0}while (!{1})\r\n{0}",IndentLevel0,ConditionBuffer);
      string scall="{\r\n"+IndentLevel1+RoutineNames[Rtn_idx]+"();\r\n";
      sout=sout+sw+scall;
      called=1;
      sw=IndentLevel0+"}\r\n";
      sout+=sw;
     }
    }
   } else if(kpos[7]>0 && kpos[8]>0 && kpos[9]>0) {
    /* PERFORM VARYING */
    if(kpos[3]==1 || kpos[7]==1) {
     // VARYING directly after perform (or after test) is inline and registers no routine; with
     // AFTER clauses a routine is required.
     sname="";
    } else {
     if(kpos[1]==0) {
      Tetu=1;
     } else {
      Tetu=1;
      perf_sub_name(1,spx[3],ref sname);
     }
     perf_sub_name(0,spx[1],ref sname);
    }
    if(sname=="" && nafter>0) {
     System.Console.WriteLine("proc_perform ERR! 手続き名なし！ "+ss);
     System.Environment.Exit(0);
    }
    work="";
    // varying, from, by and until must each be two tokens apart, so the variable, start and step
    // are single tokens.
    if(kpos[7]+2!=fpos[0]) {
     System.Console.WriteLine("proc_perform ERR! VARYINGの次の一意名、指標名? "+spx[kpos[7]+1]);
     System.Environment.Exit(0);
    }
    svar=spx[kpos[7]+1];
    sset=CM_set(svar,0,0);
    if(fpos[0]+2!=bpos[0]) {
     System.Console.WriteLine("proc_perform FROMの後からBYまでの一意名、指標名、定数? "+spx[fpos[0]+1]);
     System.Environment.Exit(0);
    }
    sfrom=spx[fpos[0]+1];
    if(bpos[0]+2!=upos[0]) {
     System.Console.WriteLine("proc_perform BY->UNTIL 一意名,定数? "+spx[bpos[0]+1]);
     System.Environment.Exit(0);
    }
    sby=spx[bpos[0]+1];
    if(apos[1]>0) {
     rend=apos[1];
    } else {
     rend=spi;
    }
    work="";
    for(ix=upos[0]+1;ix<rend;ix++) {
     work=work+spx[ix]+' ';
    }
    ConditionBuffer="";
    proc_if(2,work);
    // The condition is parenthesised when proc_if produced no parenthesis.
    if(ConditionBuffer.IndexOf("(")<0) {
     ConditionBuffer="("+ConditionBuffer+")";
    }
    scond=ConditionBuffer;
    // Test-after: the variable is set to the start, Do_swN skips the increment on the first pass,
    // and the loop ends with while (!cond).
    if(test_after==1) {
     sw=String.Format("{0}{1}={2};{4} int Do_sw{3:D}=0;\r\n",
      IndentLevel0,svar,sfrom,Do_Sw_ix,sset);
     sout+=sw;
     sw=IndentLevel0+"do{\r\n"+IndentLevel1+"if (Do_sw"+Do_Sw_ix.ToString()+"==0){ Do_sw"
      +Do_Sw_ix.ToString()+"=1; }else{ "+svar+"+="+sby+";"+sset+" }\r\n";
     Do_Sw_ix++;
     sout+=sw;
     if(sname.Length>0 && nafter==0) {
      sw=String.Format("{0}{1}();\r\n",IndentLevel1,RoutineNames[Rtn_idx]);
      sout+=sw;
      called=1;
     } else if(sname.Length>0 && nafter>0) {
      safter_call=String.Format("{0}{1}();\r\n",IndentLevel1,RoutineNames[Rtn_idx]);
      safter_end=IndentLevel0+"}while (!"+scond+");\r\n";
     } else {
      sw=IndentLevel0+"}while (!"+scond+");\r\n";
      if(Tetu==2) {
       sout+=sw;
      } else {
       Utn[++Utn_idx]=sw;
      }
     }
    } else {
     // Test-before: "perform p varying i from 1 by 1 until i > 10" gives for (i=1;!(i > 10);i+=1){
     // with CM_set's Set call, then _p(); and the closing brace.
     sw=String.Format("{0}for ({1}={2};!{3};{4}+={5})\r\n{0}",
      IndentLevel0,svar,sfrom,scond,svar,sby);
     sw=sw+"{ "+sset+"\r\n";
     sout+=sw;
     if(sname.Length>0 && nafter==0) {
      sw=String.Format("{0}{1}();\r\n",IndentLevel1,RoutineNames[Rtn_idx]);
      sout+=sw;
      sout+="}\n";
      called=1;
     } else if(sname.Length>0 && nafter>0) {
      safter_call=String.Format("{0}{1}();\r\n",IndentLevel1,RoutineNames[Rtn_idx]);
      safter_end="  }\n";
     } else {
      sw=IndentLevel0+"}\r\n";
      if(Tetu==2) {
       sout+=sw;
      } else {
       Utn[++Utn_idx]=sw;
      }
     }
    }
    // Each AFTER clause opens a nested loop after the outer one, and its closing text is kept in
    // sclose.
    for(iy=1;iy<=nafter;iy++) {
     /* AFTER 句 */
     Utn_idx++;
     if_depxx(1);
     if(apos[iy]+2!=fpos[iy]) {
      System.Console.WriteLine("proc_perform AFTERの次の一意名、指標名? "+spx[apos[iy]+1]);
      System.Environment.Exit(0);
     }
     svar=spx[apos[iy]+1];
     string sset2=CM_set(svar,0,0);
     if(fpos[iy]+2!=bpos[iy]) {
      System.Console.WriteLine("proc_perform FROMの次の一意名、指標名? "+spx[fpos[iy]+1]);
      System.Environment.Exit(0);
     }
     sfrom=spx[fpos[iy]+1];
     if(bpos[iy]+2!=upos[iy]) {
      System.Console.WriteLine("proc_perform BYの次の一意名、指標名? "+spx[bpos[iy]+1]);
      System.Environment.Exit(0);
     }
     sby=spx[bpos[iy]+1];
     if(apos[iy+1]>0) {
      rend=apos[iy+1];
     } else {
      rend=spi;
     }
     work="";
     for(ix=upos[iy]+1;ix<rend;ix++) {
      work=work+spx[ix]+' ';
     }
     ConditionBuffer="";
     proc_if(2,work);
     if(ConditionBuffer.IndexOf("(")<0) {
      ConditionBuffer="("+ConditionBuffer+")";
     }
     scond=ConditionBuffer;
     if(test_after==1) {
      sw=String.Format("{0}{1}={2};{4} int Do_sw{3:D}=0;\r\n",
       IndentLevel0,svar,sfrom,Do_Sw_ix,sset2);
      sout+=sw;
      sw=String.Format("{0}do^\r\n{1}if (Do_sw{2:D}==0)^ Do_sw{3:D}=1; ~else^ {4}+={5};{6} ~\r\n",
       IndentLevel0,IndentLevel1,Do_Sw_ix,Do_Sw_ix,svar,sby,sset2);
      sw=sw.Replace("^","{");
      sw=sw.Replace("~","}");
      Do_Sw_ix++;
      sout+=sw;
      sw=String.Format("{0}~while (!{1});\r\n",IndentLevel0,scond);
      sw=sw.Replace("~","}");
      sclose[nclose++]=sw;
     } else {
      sw=String.Format("{0}for ({1}={2};!{3};{4}+={5})\r\n{6}^ {7}\r\n",
       IndentLevel0,svar,sfrom,scond,svar,sby,IndentLevel0,sset2);
      sw=sw.Replace("^","{");
      sout+=sw;
      sw=IndentLevel0+"}\r\n";
      sclose[nclose++]=sw;
     }
    }
   }
   // With AFTER clauses the call goes inside the innermost loop, indented two spaces per clause;
   // the closings follow innermost first, then the outer loop's end.
   if(nafter>0) {
    work=new string(' ',nafter*2);
    sout=sout+work+safter_call;
    for(iy=nclose-1;iy>=0;iy--) {
     sout+=sclose[iy];
    }
    sout+=safter_end;
   }
   // With kbn 0 the text is written, and when a routine call was emitted, Pef records the write's
   // return value for that routine.
   if(kbn==0) {
    int wline=CobolTranslator.Fwrite("w01","",sout);
    if(called==1) {
     Pef[Rtn_idx]=wline;
     return;
    }
   } else {
    ConditionBuffer+=sout;
   }
  }

  /// <summary>
  /// Writes the closing text on top of the Utn stack and pops it; a slot that was never pushed is
  /// null and writes nothing.
  /// </summary>
  static private void proc_end_perform(int kbn,string ss) {
   string sw;
   if(Utn[Utn_idx]!="") {
    sw=Utn[Utn_idx];
   } else {
    sw="";
   }
   if(sw!=null && sw!="") {
    CobolTranslator.Fwrite("w01","",sw);
   }
   if(IfDepth<0) {
    IfDepth=0;
   }
   Utn_idx--;
  }

  /// <summary>
  /// Registers a PERFORM target. The first call for a statement (Tetu 1) opens a new slot and sets
  /// Tetu to 2, so the THRU and start names share it. The name gets '_' in front and underscores
  /// for hyphens, and it must be in CobolTranslator.Hparag or Hsection; otherwise a message is
  /// printed and sx is left unchanged. "perform a-b thru c-d" stores _c_d, then _a_b, with Hpthru
  /// "_a_b:_c_d".
  /// </summary>
  static private void perf_sub_name(int kbn,string ss,ref string sx) {
   /* PERFORM の節・段落名の登録 (kbn=0:開始 1:THRU) */
   if(Tetu==1) {
    Rtn_idx++;
    Tetu=2;
   }
   if(ss.IndexOf("-")>=0) {
    ss=ss.Replace("-","_");
   }
   ss="_"+ss;
   int kx=0;
   if(CobolTranslator.Hparag.ContainsKey(ss)) {
    kx=1;
   }
   if(CobolTranslator.Hsection.ContainsKey(ss)) {
    kx=2;
   }
   if(kx==0) {
    System.Console.WriteLine("perf_sub_name 節、段落名ない？ "+kbn+' '+ss);
    return;
   }
   if(kbn==0) {
    RoutineNames[Rtn_idx]=ss;
    if(ThruEndNames[Rtn_idx]!="") {
     Hpthru[Rtn_idx]=ss+":"+ThruEndNames[Rtn_idx];
    } else {
     Hpthru[Rtn_idx]=ss;
    }
   }
   if(kbn==1) {
    ThruEndNames[Rtn_idx]=ss;
   }
   sx=ss;
  }

  /// <summary>
  /// Turns each registered PERFORM range into a static method; it must run after every line is in
  /// CobolTranslator.Hout. Slots without an Hpthru entry are marked to skip, perform_addr computes
  /// and checks the line ranges, and perform_func_new copies the lines of each remaining slot.
  /// </summary>
  public static void perform_func_set() {
   /* PERFORM 範囲ごとに static メソッドを作る */
   string[] spa;
   for(int ix=1;ix<=Rtn_idx;ix++) {
    if(Hpthru[ix]==null) {
     Hzthru[ix]="*"; /* 名前のない範囲（段落名ない？）は飛ばす */
    }
   }
   perform_addr();
   for(int ix=1;ix<=Rtn_idx;ix++) {
    if((string)Hzthru[ix]=="*") {
     continue;
    }
    spa=((string)Hpaddr[ix]).Split(new char[] {':'});
    perform_func_new(int.Parse(spa[0]),int.Parse(spa[1]),(string)Hpaddr[ix],(string)Hpthru[ix],ix);
   }
  }

  /// <summary>
  /// Copies Hout lines si to ei into Hout3, advancing Hout3ix. The first line gets a separator
  /// comment and "static void name()" with an opening brace in front, and the last gets the closing
  /// brace. The slot is then marked done in Hzthru.
  /// </summary>
  static private void perform_func_new(int si,int ei,string paddr,string pthru,int xi) {
   /* PERFORM 範囲を static メソッドとして書き出す */
   string sw,sline,strim;
   sw=strim="";
   for(int ix=si;ix<=ei;ix++) {
    sline=(string)CobolTranslator.Hout[ix];
    strim=sline.Trim();
    // Label lines start with '_' and end with ':', which is dropped for the name comparison.
    if(strim[0]=='_') {
     strim=strim.Replace(":","");
    }
    if(ix==si) {
     sw="//*******************************************************************\r\n";
     string[] spt=pthru.Split(new char[] {':'});
     // The first line of the range must be the start label; otherwise the process ends.
     if(spt[0]!=strim) {
      System.Console.WriteLine("perform_func_new ERR! "+spt[0]+" "+strim);
      System.Environment.Exit(0);
     }
     sw=sw+"static void "+spt[0]+"()\r\n{\r\n"+sline;
     CobolTranslator.Hout3[CobolTranslator.Hout3ix++]=sw;
    } else if(ix==ei) {
     sw=sline+"}\r\n";
     CobolTranslator.Hout3[CobolTranslator.Hout3ix++]=sw;
    } else {
     CobolTranslator.Hout3[CobolTranslator.Hout3ix++]=sline;
    }
   }
   Hzthru[xi]="*";
  }

  static private int perform_addr_end(int en) {
   /* 範囲の終わりの行（注釈行を除く） */
   int ei=en;
   for(int ix=en;ix>=0;ix--) {
    string sw=(string)CobolTranslator.Hout[ix];
    sw=sw.Trim();
    if(sw=="//exit") {
     ei=ix;
     break;
    }
    if(sw[0]!='/') {
     ei=ix;
     break;
    }
   }
   return ei;
  }

  /// <summary>
  /// Computes each routine's line range and checks that ranges fit together. Duplicate targets are
  /// dropped, and each range runs from its start label to the line before the next closing label,
  /// less trailing comments. Negative or reversed ranges end the process, as do crossing ranges or
  /// ranges with the same start. Nesting only warns.
  /// </summary>
  static private void perform_addr() {
   /* PERFORM 範囲（開始行:終了行）の算出と交差・内包のチェック */
   string sa,sb,sz;
   int ix,iy;
   int si,ei;
   for(ix=1;ix<=Rtn_idx-1;ix++) {
    sa=(string)Hpthru[ix];
    for(iy=ix+1;iy<=Rtn_idx;iy++) {
     sb=(string)Hpthru[iy];
     // Duplicate Hpthru values are marked to skip, keeping the first.
     if(sa==sb) {
      Hzthru[iy]="*";
     }
    }
   }
   for(ix=1;ix<=Rtn_idx;ix++) {
    sz=(string)Hzthru[ix];
    if(sz=="*") {
     continue;
    }
    sa=(string)Hpthru[ix];
    si=ei=-1;
    int sst;
    bool sect_only;
    // Without THRU the range starts and its end search begins at the same label; with THRU the
    // start is a paragraph and the end label may be a section or a paragraph.
    if(sa.IndexOf(":")<0) {
     if(CobolTranslator.Hsection.ContainsKey(sa)) {
      si=(int)CobolTranslator.Hsection[sa];
      sst=si;
      sect_only=true;
     } else {
      si=(int)CobolTranslator.Hparag[sa];
      sst=si;
      sect_only=false;
     }
    } else {
     string[] spt=sa.Split(new char[] {':'},System.StringSplitOptions.RemoveEmptyEntries);
     si=(int)CobolTranslator.Hparag[spt[0]];
     if(CobolTranslator.Hsection.ContainsKey(spt[1])) {
      sst=(int)CobolTranslator.Hsection[spt[1]];
      sect_only=true;
     } else {
      sst=(int)CobolTranslator.Hparag[spt[1]];
      sect_only=false;
     }
    }
    for(iy=sst+1;iy<OutputLineCount;iy++) {
     sb=(string)CobolTranslator.Hout[iy];
     sb=sb.Trim();
     if(sb[0]=='_') {
      sb=sb.Replace(":","");
      if(CobolTranslator.Hsection.ContainsKey(sb)
       || (!sect_only && CobolTranslator.Hparag.ContainsKey(sb))) {
       ei=iy-1;
       ei=perform_addr_end(ei);
       break;
      }
     }
    }
    // With no later label the range runs to the last output line.
    if(ei<0) {
     ei=OutputLineCount-1;
    }
    Hpaddr[ix]=si.ToString()+":"+ei.ToString();
   }
   int err=0;
   // Every negative or reversed range is reported, and the process ends after all have been
   // checked.
   for(ix=1;ix<=Rtn_idx;ix++) {
    sz=(string)Hzthru[ix];
    if(sz=="*") {
     continue;
    }
    sa=(string)Hpaddr[ix];
    string[] spa=sa.Split(new char[] {':'});
    si=int.Parse(spa[0]);
    ei=int.Parse(spa[1]);
    if(si<0) {
     err=1;
     System.Console.WriteLine("perform_addr ERR! si<0 "+ix+" "+si+" "+ei+" "+Hpthru[ix]);
    }
    if(ei<0) {
     err=1;
     System.Console.WriteLine("perform_addr ERR! ei<0 "+ix+" "+si+" "+ei+" "+Hpthru[ix]);
    }
    if(si>ei) {
     err=1;
     System.Console.WriteLine("perform_addr ERR! si>ei "+ix+" "+si+" "+ei+" "+Hpthru[ix]);
    }
   }
   if(err==1) {
    System.Environment.Exit(0);
   }
   err=0;
   // Pairwise check: partial overlap (kind 1), as with 10:30 and 20:40, or the same start with
   // different ends (kind 3) is an error. Strict nesting (kind 2), as with 10:40 and 20:30, or a
   // shared last line (kind 4) only warns and is recorded in Hxaddr.
   for(ix=1;ix<=Rtn_idx-1;ix++) {
    sz=(string)Hzthru[ix];
    if(sz=="*") {
     continue;
    }
    sa=(string)Hpaddr[ix];
    string[] spa=sa.Split(new char[] {':'});
    int si1=int.Parse(spa[0]);
    int ei1=int.Parse(spa[1]);
    for(iy=ix+1;iy<=Rtn_idx;iy++) {
     sz=(string)Hzthru[iy];
     if(sz=="*") {
      continue;
     }
     sb=(string)Hpaddr[iy];
     if(sa==sb) {
      continue;
     }
     string[] spb=sb.Split(new char[] {':'});
     int si2=int.Parse(spb[0]);
     int ei2=int.Parse(spb[1]);
     int kind=0;
     if(si1<si2 && si2<ei1 && ei1<ei2) {
      kind=1;
      err=1;
     } else if(si2<si1 && si1<ei2 && ei2<ei1) {
      kind=1;
      err=1;
     } else if(si1<si2 && ei2<ei1) {
      kind=2;
      Hxaddr[ix]=iy;
      Hxaddr[iy]=ix;
     } else if(si2<si1 && ei1<ei2) {
      kind=2;
      Hxaddr[ix]=iy;
      Hxaddr[iy]=ix;
     } else if(si2==si1 && ei1!=ei2) {
      kind=3;
      err=1;
     } else if(si2!=si1 && ei1==ei2) {
      kind=4;
      Hxaddr[ix]=iy;
      Hxaddr[iy]=ix;
     }
     if(kind==1) {
      System.Console.WriteLine("perform_addr ERR! 交差 "+sa+" "+sb+" "+Hpthru[ix]+" "+Hpthru[iy]);
     }
     if(kind==2) {
      System.Console.WriteLine("perform_addr Er? 内包 "+sa+" "+sb+" "+Hpthru[ix]+" "+Hpthru[iy]);
     }
     if(kind==3) {
      System.Console.WriteLine("perform_addr ERR! 内包,頭同じ "+sa+" "+sb+" "+Hpthru[ix]+" "+Hpthru[iy]);
     }
     if(kind==4) {
      System.Console.WriteLine("perform_addr Er? 内包,最後同じ "+sa+" "+sb+" "+Hpthru[ix]+" "+Hpthru[iy]);
     }
    }
   }
   if(err==1) {
    System.Console.WriteLine("perform_addr ERR! 交差,内包 構造化して下さい！");
    System.Environment.Exit(0);
   }
  }

  /// <summary>
  /// Emits continue; one indentation level deeper than IfDepth.
  /// </summary>
  static private void proc_next(int kbn, string ss) {
   string wk1;
   string sx="";
   if_depth(1,ref sx,IfDepth);
   wk1=sx+"continue;\r\n";
   CobolTranslator.Fwrite("w01","",wk1);
  }

  /// <summary>
  /// Emits break; one indentation level deeper than IfDepth.
  /// </summary>
  static private void proc_last(int kbn, string ss) {
   string wk1;
   string sx="";
   if_depth(1,ref sx,IfDepth);
   wk1=String.Format("{0}break;\r\n",sx);
   CobolTranslator.Fwrite("w01","",wk1);
  }

  /// <summary>
  /// GO TO: to and on are removed first. "go to p1 p2 depending on k" becomes switch(k) with case
  /// 1: goto _p1; and case 2: goto _p2;, each followed by break, plus an empty default. A plain "go
  /// to p1" becomes goto _p1;, and names are used as written behind the '_'.
  /// </summary>
  static private void proc_go(int kbn,string ss) {
   /* GO TO, GO TO ... DEPENDING ON */
   string sw,sc;
   int ix,cnt,st,ed;
   int spi=0;
   ss=ss.Replace(" to "," ");
   ss=ss.Replace(" on "," ");
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   spi=spx.Length;
   if_depxx(0);
   if(ss.IndexOf(" depending ")>=0) {
    st=ed=0;
    for(ix=0;ix<spi;ix++) {
     if(spx[ix]=="go") {
      st=ix+1;
     } else if(spx[ix]=="depending") {
      ed=ix;
      break;
     }
    }
    sw=String.Format("{0}switch({1}) //go depending\r\n{0}^\r\n",IndentLevel0,spx[ed+1]);
    sw=sw.Replace("^","{");
    cnt=0;
    for(ix=st;ix<ed;ix++) {
     cnt++;
     sc=String.Format("{0}case {1}:\r\n{2}goto _{3};\r\n{2}break;\r\n",
      IndentLevel1,cnt,IndentLevel2,spx[ix]);
     sw+=sc;
    }
    sc=String.Format("{0}default:\r\n{1}break;\r\n{2}^\r\n",IndentLevel1,IndentLevel2,IndentLevel0);
    sc=sc.Replace("^","}");
    sw+=sc;
    CobolTranslator.Fwrite("w01","",sw);
    return;
   }
   sw=String.Format("{0}goto _{1};\r\n",IndentLevel1,spx[1]);
   CobolTranslator.Fwrite("w01","",sw);
  }

  /// <summary>
  /// ACCEPT: the name is token 1 and the last token is the FROM source. date, day, day-of-week and
  /// time produce no code. Otherwise the reader call is chosen by _Type: Console_ReadLine for 10,
  /// then the _i, _l, _d and _bd variants for 20/21, 30/31, 40/41 and 50/51, followed by CM_set's
  /// Set call. An unknown name ends the process.
  /// </summary>
  static private void proc_accept(int kbn,string ss) {
   /* ACCEPT 一意名 */
   string[] spx=ss.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   string sname=spx[1];
   string sfrom=spx[spx.Length-1]; /* FROM の後 */
   string sw;
   bool kbn2;
   if_depxx(0);
   if(sfrom=="date" || sfrom=="day" || sfrom=="day-of-week" || sfrom=="day_of_week") {
    return;
   }
   if(sfrom=="time") {
    return;
   }
   sw="";
   kbn2=CobolTranslator.Hvarsh(sname,ref sw);
   if(!kbn2) {
    System.Console.WriteLine("proc_accept ERR! 一意名１なし "+ss);
    System.Environment.Exit(0);
   } else {
    string sset=CM_set(sname,0,0);
    if(CobolTranslator._Type==10) {
     sw=String.Format("{0}{1}=fd.Console_ReadLine();{2}\r\n",IndentLevel1,sname,sset);
    } else if(CobolTranslator._Type==20 || CobolTranslator._Type==21) {
     sw=String.Format("{0}{1}=fd.Console_ReadLine_i();{2}\r\n",IndentLevel1,sname,sset);
    } else if(CobolTranslator._Type==30 || CobolTranslator._Type==31) {
     sw=String.Format("{0}{1}=fd.Console_ReadLine_l();{2}\r\n",IndentLevel1,sname,sset);
    } else if(CobolTranslator._Type==40 || CobolTranslator._Type==41) {
     sw=String.Format("{0}{1}=fd.Console_ReadLine_d();{2}\r\n",IndentLevel1,sname,sset);
    } else if(CobolTranslator._Type==50 || CobolTranslator._Type==51) {
     sw=String.Format("{0}{1}=fd.Console_ReadLine_bd();{2}\r\n",IndentLevel1,sname,sset);
    }
   }
   CobolTranslator.Fwrite("w01","",sw);
  }

  /// <summary>
  /// DISPLAY: splitting on '"' leaves text outside literals at even indexes, so display, with and
  /// NO ADVANCING are removed only there. The rest is joined again and its tokens are joined with "
  /// + ", so display "A=" x becomes System.out.println("A=" + x);, or print when NO ADVANCING was
  /// given.
  /// </summary>
  static private void proc_display(int kbn,string ss) {
   /* DISPLAY を System.out.print(ln) に変換 */
   int noadv=0;
   string sw="";
   string[] spq=ss.Split(new char[] {'"'});
   for(int ix=0;ix<spq.Length;ix+=2) {
    spq[ix]=spq[ix].Replace("display","");
    spq[ix]=spq[ix].Replace("with","");
    if(spq[ix].IndexOf("no ")>=0 && spq[ix].IndexOf(" advancing")>=0) {
     spq[ix]=spq[ix].Replace(" no "," ");
     spq[ix]=spq[ix].Replace("advancing","");
     noadv=1;
    }
   }
   sw=String.Join("\"",spq);
   string[] spx=sw.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
   sw=String.Join(" + ",spx);
   if_depxx(0);
   if(noadv==0) {
    sw=String.Format("{0}System.out.println({1});\r\n",IndentLevel1,sw);
   } else {
    sw=String.Format("{0}System.out.print({1});\r\n",IndentLevel1,sw);
   }
   CobolTranslator.Fwrite("w01","",sw);
  }
 } //CLASS
} //NAMESPACE
