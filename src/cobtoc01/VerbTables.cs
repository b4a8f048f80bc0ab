/*
 * Maps reserved words of the translated source to integer codes through static Hashtables, seven
 * of which have a lookup method that returns 0 for an absent word. The class also rewrites token
 * arrays in place. math_pow_zero turns each a ** b into one Math.pow token. arithmetic_exp_chk
 * folds a token range holding + - * / into one unspaced token. hyoui_const swaps figurative
 * constants for their Java names, or for 0 when a ZERO goes to a numeric item. The two token
 * rewriters blank the tokens they absorb to "" instead of removing them, so the array length and
 * later indexes stay fixed.
 */
using System;

namespace cobtoc01 {
 /* 予約語の辞書 (語 -> コード)。辞書にない語は 0 */
 public static class VerbTables {

  /* 命令動詞 1-79, SIZE ERROR 80- */
  static private System.Collections.Hashtable Hyop =
   new System.Collections.Hashtable() {
   {"accept",1},{"add",2},{"alter",3},{"call",4},{"cancel",5},
   {"close",6},{"compute",7},{"continue",8},{"delete",9},{"display",10},
   {"divide",11},{"evaluate",12},{"exit",13},{"go",14},{"if",15},
   {"initialize",16},{"inspect",17},{"merge",18},{"move",19},{"multiply",20},
   {"open",21},{"perform",22},{"read",23},{"release",24},{"return",25},
   {"rewrite",26},{"search",27},{"set",28},{"sort",29},{"start",30},
   {"stop",31},{"string",32},{"subtract",33},{"unstring",34},{"write",35},
   {"*add",36},{"*compute",37},{"*divide",38},{"*multiply",39},{"*subtract",40},
   {"else",45},{"end_if",46},{"end_perform",47},
   {"Next",52},{"*last",53},{"Elsif",57},{"*search",63},
   {"end_read",64},{"end_write",65},{"end_rewrite",66},{"end_delete",67},
   {"end_start",68},{"end_add",69},{"end_compute",70},{"end_divide",71},
   {"end_multiply",72},{"end_subtract",73},{"end_search",74},{"end_evaluate",75},
   {"size",80},{"error",81},{"not",83}
  };

  /* 入出力 (END-XXX は動詞+10) */
  static private System.Collections.Hashtable Hread =
   new System.Collections.Hashtable() {
   {"read",1},{"write",2},{"rewrite",3},{"delete",4},{"start",5},
   {"end_read",11},{"end_write",12},{"end_rewrite",13},{"end_delete",14},{"end_start",15}
  };

  /* 算術・MOVE・SET の句 */
  static private System.Collections.Hashtable Hadd =
   new System.Collections.Hashtable() {
   {"to",1},{"from",2},{"by",3},{"into",4},{"giving",5},{"remainder",7},
   {"*sz_err",8},{"*Nsz_err",9},
   {"end_add",11},{"end_compute",12},{"end_divide",13},{"end_multiply",14},{"end_subtract",15},
   {"=",17},{"up",18},{"down",19},{"on",20},{"off",21},{"true",22}
  };

  /* 表意定数 */
  static private System.Collections.Hashtable Hcon =
   new System.Collections.Hashtable() {
   {"zero",40},{"zeros",40},{"zeroes",40},{"space",41},{"spaces",41},
   {"high-value",42},{"high-values",42},{"low-value",43},{"low-values",43},
   {"quote",44},{"quotes",44}
  };

  /* 表意定数の Java 表記 */
  static private System.Collections.Hashtable Hcon_java =
   new System.Collections.Hashtable() {
   {40,"fd._Zero"},{41,"fd._Space"},{42,"fd._HighValue"},{43,"fd._LowValue"},{44,"fd._Quote"}
  };

  /* SEARCH, EVALUATE の範囲 */
  static private System.Collections.Hashtable Srhcon =
   new System.Collections.Hashtable() {
   {"search",1},{"all",2},{"end",4},{"when",5},{"end_search",6},
   {"evaluate",7},{"end_evaluate",8},{"and",9},{"=",11}
  };

  /* SEARCH */
  static private System.Collections.Hashtable Hsch =
   new System.Collections.Hashtable() {
   {"search",1},{"varying",2},{"end",4},{"when",5},{"end_search",6}
  };

  /* PERFORM */
  static private System.Collections.Hashtable Hperf =
   new System.Collections.Hashtable() {
   {"thru",1},{"through",1},{"times",2},{"test",3},{"before",4},{"after",5},
   {"until",6},{"varying",7},{"from",8},{"by",9},{"no",11},{"limit",12}
  };

  /// <summary>
  /// Hashtable string keys compare case-sensitively, so "Next" and "Elsif" match only in that
  /// spelling. No table uses code 0, which leaves 0 free to mean not found.
  /// </summary>
  static private int srh(System.Collections.Hashtable htbl,string ss) {
   if(!htbl.ContainsKey(ss)) {
    return 0;
   }
   return (int)htbl[ss];
  }

  static public int Hyop_srh(string ss) { return srh(Hyop,ss); }
  static public int Hread_srh(string ss) { return srh(Hread,ss); }
  static public int Hadd_srh(string ss) { return srh(Hadd,ss); }
  static public int Hcon_srh(string ss) { return srh(Hcon,ss); }
  static public int Srhcon_srh(string ss) { return srh(Srhcon,ss); }
  static public int Hsch_srh(string ss) { return srh(Hsch,ss); }
  static public int Hperf_srh(string ss) { return srh(Hperf,ss); }

  static public void math_pow_zero(ref string[] spx,int n) {
   /* a ** b -> Math.pow(a,b) ( ( ... ) はまとめて一項 ) */
   int ix,ia,ib,dep;
   // The scan starts at 1 and stops before n-1, so a ** in the first or last slot is never
   // rewritten; n, not spx.Length, bounds the scan.
   for(ix=1;ix<n-1;ix++) {
    if(spx[ix]!="**") {
     continue;
    }
    // Skipping tokens already blanked means that in a ** b ** c the second operator takes the
    // Math.pow(a,b) left by the first as its left operand, giving Math.pow(Math.pow(a,b),c).
    ia=ix-1;
    while(ia>0 && spx[ia]=="") {
     ia--;
    }
    // Walks left until the parentheses balance: a plain name stops at once, while ( ws_a + 1 )
    // counts its ) as depth 1 and stops at its (, so the whole group becomes the base.
    dep=0;
    for(;ia>0;ia--) {
     if(spx[ia]==")") {
      dep++;
     }
     if(spx[ia]=="(") {
      dep--;
     }
     if(dep==0) {
      break;
     }
    }
    // The right operand is found the same way, starting just after the ** token, with ( raising
    // the depth and ) lowering it.
    ib=ix+1;
    dep=0;
    for(;ib<n-1;ib++) {
     if(spx[ib]=="(") {
      dep++;
     }
     if(spx[ib]==")") {
      dep--;
     }
     if(dep==0) {
      break;
     }
    }
    // The pieces are joined with no separator, and blanked slots add nothing: for ( ws_a + 1 ) **
    // 2, sa is "(ws_a+1)" and sb is "2", giving Math.pow((ws_a+1),2).
    string sa=String.Join("",spx,ia,ix-ia);
    string sb=String.Join("",spx,ix+1,ib-ix);
    // Every absorbed token, the ** included, is blanked and the result goes in the leftmost slot,
    // so the outer loop never meets this ** again.
    for(int iy=ia;iy<=ib;iy++) {
     spx[iy]="";
    }
    spx[ia]="Math.pow("+sa+","+sb+")";
   }
  }

  static public void arithmetic_exp_chk(int st,int ed,ref string[] sp,int n) {
   /* 演算式 (a + 1) を一項 (a+1) にまとめる */
   int ix,dep=0,op=0;
   // A range outside 0..n-1, or one whose start lies past its end, is left untouched.
   if(st<0 || ed>=n || st>ed) {
    return;
   }
   // One pass records the net parenthesis depth and whether any single-character arithmetic
   // operator appears; a ** token does not count as one.
   for(ix=st;ix<=ed;ix++) {
    if(sp[ix]=="(") {
     dep++;
    }
    if(sp[ix]==")") {
     dep--;
    }
    if(sp[ix]=="+" || sp[ix]=="-" || sp[ix]=="*" || sp[ix]=="/") {
     op=1;
    }
   }
   // A range with no operator, such as a bare comparison, stays as separate tokens.
   if(op==0) {
    return;
   }
   /* and/or をくくる括弧はそのまま */
   while(dep>0 && sp[st]=="(") {
    st++;
    dep--;
   }
   // Unmatched parentheses at either edge belong to an enclosing and/or group, so they are stepped
   // over. For ( ( a + 1 ) the depth is 1, st moves past one (, and only (a+1) is folded.
   while(dep<0 && sp[ed]==")") {
    ed--;
    dep++;
   }
   // The kept range is joined without spaces into its first slot, so ws_a * 2 becomes ws_a*2, and
   // the other slots are blanked.
   string sw=String.Join("",sp,st,ed-st+1);
   for(ix=st;ix<=ed;ix++) {
    sp[ix]="";
   }
   sp[st]=sw;
  }

  static public void hyoui_const(string caller,ref string sx) {
   /* 表意定数を Java 表記に (MOVE は受取側、IF は比較の主語の属性で) */
   string sw="";
   string sname;
   int ix,iy,kx;
   // Empty entries are dropped, so runs of spaces collapse to single spaces when the tokens are
   // rejoined at the end.
   string[] spx=sx.Split(new char[] {' '},System.StringSplitOptions.RemoveEmptyEntries);
   int spi=spx.Length;
   for(ix=0;ix<spi;ix++) {
    kx=Hcon_srh(spx[ix]);
    // Words that are not constants get 0 from the lookup, so only codes 40 to 44 go on.
    if(kx<40) {
     continue;
    }
    sname="";
    // For proc_move, the item that decides is the first token after a later to. For any other
    // caller, it is the token just before the nearest earlier token that begins with ^^. Both
    // loops stay inside the array: the forward one stops before the last token and the backward
    // one at index 1.
    if(caller=="proc_move") {
     for(iy=ix+1;iy<spi-1;iy++) {
      if(spx[iy]=="to") {
       sname=spx[iy+1];
       break;
      }
     }
    } else {
     for(iy=ix-1;iy>0;iy--) {
      if(spx[iy].IndexOf("^^")==0) {
       sname=spx[iy-1];
       break;
      }
     }
    }
    // When the name is not found, a message is printed but the constant still becomes its Java
    // name. ZERO becomes the literal 0 only when the name is found and
    // CobolTranslator.PictureClause then holds neither x nor S.
    if(!CobolTranslator.Hvarsh(sname,ref sw)) {
     System.Console.WriteLine(caller+" hyoui_const ER? 一意名? "+spx[ix]+" "+sx);
    } else if(kx==40 && CobolTranslator.PictureClause.IndexOf("x")<0
     && CobolTranslator.PictureClause.IndexOf("S")<0) { //数字
     spx[ix]="0";
     continue;
    }
    // Every other case, failed lookups included, takes the Java name from Hcon_java by code.
    spx[ix]=(string)Hcon_java[kx];
   }
   sx=String.Join(" ",spx);
  }
 }
}
