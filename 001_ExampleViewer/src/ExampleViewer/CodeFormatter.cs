/*
 * Turns an example's raw source into a trimmed listing and then colours that listing in a
 * RichTextBox, for both C# and VB. FindFile locates the example under an Examples folder.
 * FormatCSharp or FormatVB scans the text line by line using flags for class, region, remarks and
 * Run method. It keeps the whole class or only its Run method, replaces regions with a one-line
 * placeholder and inserts connection and licence lines from LicenseForm. HighlightCSharp or
 * HighlightVB runs on the box once that text is loaded, colouring keywords, the header before the
 * Run signature and comment lines by position. The keyword tables and the secure-name flag are
 * static and filled once by the static constructor.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Windows.Forms;
using EnterpriseDT.Net.Ftp;
using EnterpriseDT.Util.Debug;

namespace ExampleViewer
{
   public class CodeFormatter
   {
      static private Logger log = Logger.GetLogger("CodeFormatter");

      private const string SECURE_NAME_LONG  = "EnterpriseDT.Net.Ftp.SecureFTPConnection";
      private const string SECURE_NAME_SHORT = "SecureFTPConnection";
      /// <summary>
      /// Formatted with the class name and lowercased, e.g. "public class foo" for Foo, then
      /// compared with each lowercased, trimmed line, so it matches both C# and VB declarations.
      /// </summary>
      private const string CLASS_SIG = "public class {0}";
      /// <summary>
      /// Passed through string.Format with the class name but has no placeholder, so the VB
      /// formatter compares lines against "end class".
      /// </summary>
      private const string END_CLASS_SIG = "End Class";
      private const string RUN_METHOD_SIG_CS = "public void Run";
      private const string RUN_METHOD_SIG_VB = "Public Sub Run";
      private const string BEGIN_REGION = "#region";
      private const string END_REGION_CS = "#endregion";
      private const string END_REGION_VB = "#end region";
      private const string INDENT = "   ";
      private const string INITIALIZE_COMPONENT = "InitializeComponent";

      /// <summary>
      /// Set once by the static constructor; when true, both formatters replace the fully qualified
      /// secure type name with its short name.
      /// </summary>
      static private bool hasSecureConnection = false;

      /// <summary>
      /// Each table maps a keyword to itself, so a lookup returns the keyword text for the
      /// highlighters to compare with the selection. Hashtable keys compare case-sensitively, so
      /// "If" matches in VB but "if" does not.
      /// </summary>
      static private Hashtable csKeywords = new Hashtable();
      static private Hashtable vbKeywords = new Hashtable();

      static CodeFormatter()
      {
         // init C# keywords ...
      string[] csKeywordNames = { "abstract","event","new","struct","as","explicit","null","switch",
		 "base","extern","object","this","bool","false","operator","throw","break","finally",
		 "out","true","byte","fixed","override","try","case","float","params","typeof","catch","for",
		 "private","uint","char","foreach","protected","ulong","checked","goto","public","unchecked",
		 "class","if","readonly","unsafe","const","implicit","ref","ushort","continue","in","return",
		 "using","decimal","int","sbyte","virtual","default","interface","sealed","volatile",
		 "delegate","internal","short","void","do","is","sizeof","while","double","lock","stackalloc",
		 "else","long","static","enum","namespace","string"
	  };

      foreach( string s in csKeywordNames )
      {
         csKeywords[s] = s;
      }

      // init VB keywords ...
      string[] vbKeywordNames = {"AddHandler","AddressOf","Alias","And","AndAlso","","Ansi","As","Assembly","Auto",
		   "Boolean","ByRef","Byte","ByVal","Call","Case","Catch","CBool","CByte","CChar",
		   "CDate","CDec","CDbl","Char","CInt","Class","CLng","CObj","Const","CShort",
		   "CSng","CStr","CType","Date","Decimal","Declare","Default","Delegate","Dim","DirectCast",
		   "Do","Double","Each","Else","ElseIf","End","Enum","Erase","Error","Event",
		   "Exit","False","Finally","For","Friend","Function","Get","GetType","GoSub","GoTo",
		   "Handles","If","Implements","Imports","In","Inherits","Integer","Interface","Is","Let",
		   "Lib","Like","Long","Loop","Me","Mod","Module","MustInherit","MustOverride","MyBase",
		   "MyClass","Namespace","New","Next","Not","Nothing","NotInheritable","NotOverridable","Object","On",
		   "Option","Optional","Or","OrElse","Overloads","Overridable","Overrides","ParamArray","Preserve","Private",
		   "Property","Protected","Public","RaiseEvent","ReadOnly","ReDim","REM","RemoveHandler","Resume","Return",
		   "Select","Set","Shadows","Shared","Short","Single","Static","Step","Stop","String",
		   "Structure","Sub","SyncLock","Then","Throw","To","True","Try","TypeOf","Unicode",
		   "Until","Variant","When","While","With","WithEvents","WriteOnly","Xor"
	          };

      foreach( string s in vbKeywordNames )
      {
         vbKeywords[s] = s;
      }

      // Looks the long name up in the assembly that defines the secure connection type; a non-null
      // result turns on name shortening.
      hasSecureConnection = typeof(EnterpriseDT.Net.Ftp.SecureFTPConnection).Assembly.GetType( SECURE_NAME_LONG ) != null;
      }
 
      /// <summary>
      /// Walks up from the current directory, testing &lt;dir&gt;/Examples/fileName at each level.
      /// From /a/b it tries /a/b/Examples, then /a/Examples, then /Examples, and returns the first
      /// existing path.
      /// </summary>
      public static string FindFile( string fileName )
      {
         log.Debug( "Finding file: " + fileName );

         string dir = Directory.GetCurrentDirectory();
         
         while( dir != null )
         {
            string path = Path.Combine( Path.Combine( dir, "Examples" ), fileName );

            log.Debug( "Looking for: " + path );

            if( File.Exists( path ) ) 
            {
               return path;
            }
               
            DirectoryInfo p = Directory.GetParent( dir );
            // At the root GetParent gives null, which ends the loop and falls through to the null
            // result.
            dir = p == null ? null : p.FullName;
         }

         return null;
      }

      /// <summary>
      /// Defaults to showing only the Run method with a generated connection preamble.
      /// </summary>
      public static string FormatCSharp( string className, string ftpClassName, string raw )
      {
         return FormatCSharp( className, ftpClassName, raw, true );
      }

      public static string FormatCSharp( string className, string ftpClassName, string raw, bool showOnlyRunMethod )
      {
         // Tabs become three spaces so column positions can be used as character offsets. Removing
         // \r lets the split on \n yield lines without a trailing \r.
         raw = raw.Replace( "\t", INDENT ).Replace( "\r", "" );

         if( hasSecureConnection )
         {
            raw = raw.Replace( SECURE_NAME_LONG, SECURE_NAME_SHORT );
         }

         bool inRemarks = false;
         bool inRegion = false;
         bool inClass = false;
         // Counts lines, not characters: a line holding both { and } adds one and removes one,
         // leaving the count unchanged.
         int classBraceCount = 0;
         bool started = false;
         int indent = 0;

         StringBuilder sb = new StringBuilder();

         bool didConnect = false;

         string classSig = string.Format( CLASS_SIG, className ).ToLower();

         foreach( string line in raw.Split( '\n' ) )
         {
            if( line.Trim().ToLower().StartsWith( classSig ) )
            {
               // The class declaration's column becomes the amount cut from the start of every
               // kept line, so the listing starts at column zero.
               indent = line.ToLower().IndexOf( classSig );
               inClass = true;
            }

            if( inClass && line.IndexOf( "{" ) >= 0 )
            {
               classBraceCount ++;
            }

            if( inClass && line.IndexOf( "}" ) >= 0 )
            {
               classBraceCount --;
               if( classBraceCount == 0 )
                  inClass = false;
            }


            // The placeholder keeps the leading spaces between indent and the directive. For
            // example, with indent 3 and "      #region Fields", the output is "   // Fields is
            // not shown here".
            if( !inRegion && line.IndexOf( BEGIN_REGION ) >= 0 )
            {
               inRegion = true;
               int r = line.IndexOf( BEGIN_REGION );
               string region = line.Substring( r + BEGIN_REGION.Length ).Trim();
               sb.Append( line.Substring( indent, r - indent ) +"// "+ region +" is not shown here\r\n" );
            }

            if( !inRegion )
            {
               // Lines count as inside the class while braces are open. With showOnlyRunMethod
               // false, the declaration line itself also counts, because inClass is already set.
               if( classBraceCount > 0 || (!showOnlyRunMethod && inClass) )
               {
                  if( !inRemarks )
                  {
                     if( line.IndexOf( "<remarks>" ) >= 0 )
                     {
                        inRemarks = true;
                        // The line holding <remarks> is dropped, but brace counting for it has
                        // already happened above.
                        continue;
                     }
                  
                  }
                  else 
                  {
                     // Stays true until the closing tag's line, which is then handled as an
                     // ordinary line.
                     inRemarks = line.IndexOf( "</remarks>" ) < 0;
                  }
               
            
                  if( inRemarks )
                  {
                     // Remark text is emitted without leading spaces, tabs or slashes. When only
                     // Run is shown, this text forms the header that HighlightCSharp colours
                     // purple.
                     sb.Append( line.TrimStart( ' ', '\t', '/' ) + "\n" );
                  }
            
                  if( !started )
                  {
                     int t = line.IndexOf( RUN_METHOD_SIG_CS );
                     if( t >= 0 )
                     {
                        // From here on, indent is the Run signature's column, so the method body
                        // is outdented to the left margin. A blank line separates it from the
                        // header.
                        indent = t;
                        started = true;
                        sb.Append( "\n" );
                     }
                  }

                  if( started || !showOnlyRunMethod )
                  {
                     if( line.Trim() == "" )
                     {
                        sb.Append( "\n" );
                     }
                     else 
                     {
                        // A non-blank line no longer than indent is left out, since Substring
                        // would have nothing to keep.
                        if( line.Length > indent )
                           sb.Append( line.Substring( indent ) + "\n" );
                     }

                     // After any InitializeComponent call line, licence assignments are emitted
                     // using the values LicenseForm holds at format time.
                     if( line.Trim().StartsWith( INITIALIZE_COMPONENT ) )
                     {
                        sb.Append( "\r\n" );
                        sb.Append( "      // set the license\r\n" );
                        sb.AppendFormat( "      ftpConnection.LicenseOwner = \"{0}\";\r\n", LicenseForm.Owner );
                        sb.AppendFormat( "      ftpConnection.LicenseKey = \"{0}\";\r\n", LicenseForm.Key );
                     }


                     if( showOnlyRunMethod )
                     {
                        // The first kept line containing "{" is either the signature line or the
                        // one after it. The instantiation and licence block is inserted after that
                        // line and only once.
                        if( !didConnect && line.IndexOf( "{" ) >= 0 )
                        {
                           didConnect = true;
                           sb.Append( "   // Instantiate "+ ftpClassName +"\r\n" );
                           sb.Append( INDENT + ftpClassName +" ftpConnection = new "+ ftpClassName +"();\r\n" );
                           sb.Append( "\r\n" );
                           sb.Append( "   // set the license\r\n" );
                           sb.AppendFormat( "   ftpConnection.LicenseOwner = \"{0}\";\r\n", LicenseForm.Owner );
                           sb.AppendFormat( "   ftpConnection.LicenseKey = \"{0}\";\r\n", LicenseForm.Key );
                           sb.Append( "\r\n" );
                        }
                     }
                  }
               }


            }


            // Cleared after the check above, so the #endregion line itself is never emitted.
            if( line.IndexOf( END_REGION_CS ) >= 0 )
            {
               inRegion = false;
            }
         }

         return sb.ToString();
      }

      public static void HighlightCSharp( RichTextBox csTextBox )
      {
         string s = csTextBox.Text;

         // Matches whole words or single characters other than letters, digits, underscore, space,
         // tab and form feed. Only word matches can be found in the keyword table.
         Regex r = new Regex( @"\w+|[^A-Za-z0-9_ \f\t\f]", RegexOptions.IgnoreCase | RegexOptions.Compiled );

         int correction = 0;

         for( Match m = r.Match( s ); m.Success; m = m.NextMatch() )
         {
            // The lookup is exact, so a keyword embedded in a longer word such as "ints" is not
            // coloured.
            string keyword = (string)csKeywords[ m.Value ];
            if( keyword != null )
            {
               csTextBox.Select( m.Index + correction, m.Length );
			   // If the box's character positions fall behind the string's, the selection is moved
			   // left one step at a time until it covers the keyword. correction keeps the
			   // accumulated shift for all later matches.
			   while( csTextBox.SelectedText != keyword )
			   {
				   correction--;
				   csTextBox.Select( m.Index + correction, m.Length );
			   }
			   csTextBox.SelectionColor = Color.Blue;
            }
         }

         // Everything before the Run signature, i.e. the remarks header, becomes purple in Arial
         // one point larger than the current size.
         int i = s.IndexOf( RUN_METHOD_SIG_CS );
         if( i >= 0 )
         {
            csTextBox.Select( 0, i );
            csTextBox.SelectionColor = Color.Purple;
            csTextBox.SelectionFont = new Font( "Arial", csTextBox.SelectionFont.Size + 1 );
         }

         // Each "//" is coloured green italic up to the next \n or the end of text, and the search
         // resumes from that line end.
         int j = s.IndexOf( "//" );
         while( j >= 0 )
         {
            int k = s.IndexOf( "\n", j );
            if( k < 0 ) { k = s.Length; }

            csTextBox.Select( j, k - j );
            csTextBox.SelectionColor = Color.Green;            
            csTextBox.SelectionFont = new Font( csTextBox.SelectionFont, FontStyle.Italic );

            j = s.IndexOf( "//", k );
         }
      }

      /// <summary>
      /// Defaults to showing only the Run method.
      /// </summary>
      public static string FormatVB( string className, string ftpClassName, string raw )
      {
         return FormatVB( className, ftpClassName, raw, true );
      }

      public static string FormatVB( string className, string ftpClassName, string raw, bool showOnlyRunMethod )
      {
         raw = raw.Replace( "\t", INDENT ).Replace( "\r", "" );

         if( hasSecureConnection )
         {
            raw = raw.Replace( SECURE_NAME_LONG, SECURE_NAME_SHORT );
         }

         bool inRemarks = false;
         bool inRegion = false;
         bool inClass = false;
         bool started = false;
         int indent = 0;

         StringBuilder sb = new StringBuilder();

         string classSig = string.Format( CLASS_SIG, className ).ToLower();

         foreach( string line in raw.Split( '\n' ) )
         {
            // VB is case-insensitive, so class, region and End Class tests use the lowercased
            // line, while output uses the original.
            string lower = line.ToLower();

            if( lower.Trim().StartsWith( classSig ) )
            {
               indent = lower.IndexOf( classSig );
               inClass = true;
            }

            // Without braces, class membership runs from the declaration to the "end class" line,
            // and nothing outside that span is emitted.
            if( inClass )
            {
               if( !inRemarks )
               {
                  if( line.IndexOf( "<remarks>" ) >= 0 )
                  {
                     inRemarks = true;
                     continue;
                  }
                  
               }
               else 
               {
                  inRemarks = line.IndexOf( "</remarks>" ) < 0;
               }
               
            
               if( inRemarks )
               {
                  // Trims spaces, slashes and apostrophes from both ends, which removes the '''
                  // comment markers.
                  sb.Append( line.Trim( ' ', '/', '\'' ) + "\n" );
               }
            
               bool atRunSignature = false;

               if( showOnlyRunMethod && !started )
               {
                  // Once the Run signature is seen, indent moves to its column; until then it
                  // stays the class column, which region placeholders are cut from.
                  int t = line.IndexOf( RUN_METHOD_SIG_VB );
                  if( t >= 0 )
                  {
                     indent = t;
                     started = true;
                     // atRunSignature marks the Run signature line so the connection and licence
                     // block is inserted directly after it, VB having no opening brace.
                     atRunSignature = true;          
                     sb.Append( "\n" );
                  }
               }


               if( !inRegion && lower.IndexOf( BEGIN_REGION ) >= 0 )
               {
                  inRegion = true;
                  int r = lower.IndexOf( BEGIN_REGION );
                  // Quotes are trimmed because VB writes the region name as a string, so #Region
                  // "Setup" gives "' Setup is not shown here".
                  string region = line.Substring( r + BEGIN_REGION.Length ).Trim( ' ', '"' );
                  sb.Append( line.Substring( indent, r - indent ) +"' "+ region +" is not shown here\r\n" );
               }


               if( !inRegion )
               {
                  if( started || !showOnlyRunMethod )
                  {
                     if( line.Trim() == "" )
                     {
                        sb.Append( "\n" );
                     }
                     else 
                     {
                        if( line.Length > indent )
                           sb.Append( line.Substring( indent ) + "\n" );
                     }

                     if( line.Trim().StartsWith( INITIALIZE_COMPONENT ) )
                     {
                        sb.Append( "\n" );
                        sb.Append( "      ' set the license\n" );
                        sb.AppendFormat( "      ftpConnection.LicenseOwner = \"{0}\"\r\n", LicenseForm.Owner );
                        sb.AppendFormat( "      ftpConnection.LicenseKey = \"{0}\"\r\n", LicenseForm.Key );
                     }

                     if( showOnlyRunMethod )
                     {
                        if( atRunSignature )
                        {
                           sb.Append( "\n" );
                           sb.Append( "   ' Instantiate "+ ftpClassName +"\n" );
                           sb.Append( "   Dim ftpConnection as new "+ ftpClassName +"\n" );
                           sb.Append( "\n" );
                           sb.Append( "   ' set the license\n" );
                           sb.AppendFormat( "   ftpConnection.LicenseOwner = \"{0}\"\n", LicenseForm.Owner );
                           sb.AppendFormat( "   ftpConnection.LicenseKey = \"{0}\"\n", LicenseForm.Key );
                           sb.Append( "\n" );
                        }
                     }
                  }
               }

               // Checked after output, so the #End Region line is skipped along with the region
               // body.
               if( lower.IndexOf( END_REGION_VB ) >= 0 )
               {
                  inRegion = false;
               }

               // Ends the class span. Later lines are ignored entirely, including further region
               // markers.
               if( lower.Trim().StartsWith( string.Format( END_CLASS_SIG, className ).ToLower() ) )
               {
                  inClass = false;
               }
            } // end if inClass
         }

         return sb.ToString();
      }

      /// <summary>
      /// Works like HighlightCSharp but uses the VB keyword table and apostrophe comments.
      /// </summary>
      public static void HighlightVB( RichTextBox vbTextBox )
      {
         string s = vbTextBox.Text;

         Regex r = new Regex( @"\w+|[^A-Za-z0-9_ \f\t\f]", RegexOptions.IgnoreCase | RegexOptions.Compiled );

         int correction = 0;

         for( Match m = r.Match( s ); m.Success; m = m.NextMatch() )
         {
            // Lookup is case-sensitive, so keywords are only coloured when written as listed in
            // the table, e.g. "Dim" but not "dim".
            string keyword = (string)vbKeywords[ m.Value ];
            if( keyword != null )
            {
               vbTextBox.Select( m.Index + correction, m.Length );
			   while( vbTextBox.SelectedText != keyword )
			   {
				   correction--;
				   vbTextBox.Select( m.Index + correction, m.Length );
			   }
               vbTextBox.SelectionColor = Color.Blue;
            }
         }

         int i = s.IndexOf( RUN_METHOD_SIG_VB );
         if( i >= 0 )
         {
            vbTextBox.Select( 0, i );
            vbTextBox.SelectionColor = Color.Purple;
            vbTextBox.SelectionFont = new Font( "Arial", vbTextBox.SelectionFont.Size + 1 );
         }

         // Comments are found by a space followed by an apostrophe, so an apostrophe with no
         // preceding space does not start a green span.
         int j = s.IndexOf( " '" );
         while( j >= 0 )
         {
            int k = s.IndexOf( "\n", j );
            if( k < 0 ) { k = s.Length; }

            vbTextBox.Select( j, k - j );
            vbTextBox.SelectionColor = Color.Green;            
            vbTextBox.SelectionFont = new Font( vbTextBox.SelectionFont, FontStyle.Italic );

            j = s.IndexOf( " '", k );
         }
      }
   }
}
