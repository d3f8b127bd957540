/*
 * Renders chat messages into a WPF flow document. Append wraps each message in a one-cell table.
 * Replies from "Bible AI" go through Blocks, which sorts lines into headings, lists, code blocks
 * and paragraphs, and Inline then styles the spans inside each paragraph. Welcome clears the
 * document and renders a fixed introduction through the same Blocks path.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
namespace BibleStudy;
static class ChatMarkup{
 static Brush Ink=new SolidColorBrush(Color.FromRgb(238,240,255)),Gold=new SolidColorBrush(Color.FromRgb(242,212,149)),Teal=new SolidColorBrush(Color.FromRgb(129,213,199));
 /// <summary>
 /// Split keeps the captured spans, so each piece is either plain text or one whole marker. For
 /// example, "See **Joshua** now" yields "See ", "**Joshua**" and " now", and the middle piece
 /// becomes gold bold "Joshua". The lookarounds stop a single * from matching inside a ** pair.
 /// </summary>
 static void Inline(InlineCollection target,string text){var regex=new Regex(@"(`[^`\n]+`|\*\*[^*\n]+\*\*|__[^_\n]+__|(?<!\*)\*[^*\n]+\*(?!\*))");foreach(string p in regex.Split(text))if((p.StartsWith("**")&&p.EndsWith("**")&&p.Length>4)||(p.StartsWith("__")&&p.EndsWith("__")&&p.Length>4))target.Add(new Bold(new Run(p[2..^2])){Foreground=Gold});else if(p.StartsWith("`")&&p.EndsWith("`")&&p.Length>2)target.Add(new Run(p[1..^1]){FontFamily=new FontFamily("Consolas"),Foreground=Teal});else if(p.StartsWith("*")&&p.EndsWith("*")&&p.Length>2)target.Add(new Italic(new Run(p[1..^1])));else target.Add(new Run(p));}
 static Paragraph Paragraph(string text){var p=new Paragraph{Foreground=Ink,Margin=new Thickness(0,5,0,9),LineHeight=25};Inline(p.Inlines,text);return p;}
 /// <summary>
 /// Reads line by line while tracking four things: pending paragraph lines (joined with spaces),
 /// the open list, whether a ``` fence is open, and the collected fence lines. Flush runs before
 /// each heading, list item or blank line, so earlier text keeps its place. Items reuse the open
 /// list only while the marker kind matches, so "1. a", "2) b", "- c" give a two-item decimal list
 /// and then a one-item disc list. Fence lines keep their indentation, and the final Code call
 /// still emits a fence that was never closed.
 /// </summary>
 static void Blocks(BlockCollection target,string text){var lines=new List<string>();List ?list=null;bool code=false;var codeLines=new List<string>();void Flush(){if(lines.Count>0){target.Add(Paragraph(string.Join(" ",lines)));lines.Clear();}}void Code(){if(codeLines.Count>0){target.Add(new Paragraph(new Run(string.Join("\n",codeLines))){Foreground=Teal,FontFamily=new FontFamily("Consolas"),Margin=new Thickness(0,8,0,12)});codeLines.Clear();}}foreach(string raw in text.Replace("\r","").Split('\n')){string x=raw.Trim();if(x.StartsWith("```")){Flush();list=null;if(code)Code();code=!code;continue;}if(code){codeLines.Add(raw);continue;}if(x.Length==0){Flush();list=null;continue;}var heading=Regex.Match(x,@"^#{1,6}\s+(.+)");var number=Regex.Match(x,@"^\d+[.)]\s+(.+)");var bullet=Regex.Match(x,@"^[-*•]\s+(.+)");if(heading.Success){Flush();list=null;var title=Paragraph(heading.Groups[1].Value);title.FontSize=19;title.FontWeight=FontWeights.SemiBold;title.Foreground=Gold;target.Add(title);continue;}if(number.Success||bullet.Success){Flush();var style=number.Success?TextMarkerStyle.Decimal:TextMarkerStyle.Disc;if(list==null||list.MarkerStyle!=style){list=new List{MarkerStyle=style,Foreground=Ink,Padding=new Thickness(24,0,0,0),Margin=new Thickness(0,6,0,12)};target.Add(list);}var content=number.Success?number:bullet;list.ListItems.Add(new ListItem(Paragraph(content.Groups[1].Value)){Foreground=Ink});continue;}list=null;lines.Add(x.StartsWith("> ")?x[2..]:x);}Flush();Code();}
 /// <summary>
 /// The label colour, background and parsing all switch on the exact string "Bible AI". Text from
 /// any other sender is added unparsed, so its markup characters show literally.
 /// </summary>
 public static void Append(RichTextBox output,string who,string text){var table=new Table{CellSpacing=0,Margin=new Thickness(0,0,0,16),Foreground=Ink,Background=new SolidColorBrush(who=="Bible AI"?Color.FromRgb(29,46,62):Color.FromRgb(41,41,65))};var body=new TableRowGroup();var row=new TableRow();var cell=new TableCell{Padding=new Thickness(17)};cell.Blocks.Add(new Paragraph(new Run(who.ToUpperInvariant())){Foreground=who=="Bible AI"?Teal:Gold,FontSize=11,FontWeight=FontWeights.Bold,Margin=new Thickness(0,0,0,8)});if(who=="Bible AI")Blocks(cell.Blocks,text);else cell.Blocks.Add(new Paragraph(new Run(text)){Foreground=Ink,Margin=new Thickness(0),LineHeight=25});row.Cells.Add(cell);body.Rows.Add(row);table.RowGroups.Add(body);output.Document.Blocks.Add(table);output.ScrollToEnd();}
 public static void Welcome(RichTextBox output){output.Document.Blocks.Clear();Blocks(output.Document.Blocks,"## Make sense of Scripture.\n\nExplore the context behind a verse, talk through a belief, or ask about something someone said.\n\n**Start with a question**\n- What does Joshua 1:5 mean?\n- Why do Christians pray?\n- Does faith mean never having doubts?\n\nYou can ask follow-up questions throughout the conversation.");}
}
