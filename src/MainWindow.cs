/*
 * Builds the whole reading window in code and wires it to Study: the chosen book fills the chapter
 * list, the chosen chapter is drawn as verse lines whose clicks cycle a highlight, and each
 * question goes to Study.Ask with the full conversation. One StudyState holds book, chapter, font
 * size and highlights, and is written out when the window closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace BibleStudy;
/// <summary>
/// Books and chapters on the left, the open chapter in the middle, the Bible AI chat on the right, all on a dark
/// ground for light text. Marks are the highlight colours, 0 being none.
/// </summary>
public class MainWindow:Window{
 static Brush Dark=new SolidColorBrush(Color.FromRgb(22,24,38)),Light=Brushes.WhiteSmoke;
 /// <summary>
 /// A verse's stored number indexes this array, and clicking a verse cycles through all four
 /// entries, ending back at Transparent.
 /// </summary>
 static Brush[] Marks={Brushes.Transparent,Brushes.DarkOliveGreen,Brushes.DarkSlateBlue,Brushes.Maroon};
 Bible bible=Study.LoadBible();StudyState state=Study.Load<StudyState>("state.json");ReaderProfile reader=Study.Load<ReaderProfile>("profile.json");List<(string role,string content)> conversation=new();
 ListBox books=new(){Background=Dark,Foreground=Light};ComboBox chapters=new();StackPanel verses=new();RichTextBox chat=new(){IsReadOnly=true,Background=Dark};TextBox question=new();
 public MainWindow(){
  Title="Versehaven";Width=1280;Height=800;Background=Dark;
  var ask=new Button{Content="Ask",IsDefault=true};var fresh=new Button{Content="New chat"};var smaller=new Button{Content="A-",Width=40};var larger=new Button{Content="A+",Width=40};
  // In each DockPanel the last child fills the rest: books and chapters on the left, chat on the
  // right, and the scrolling verses in the middle.
  Content=Panel(At(Panel(At(chapters,Dock.Top),books),Dock.Left,220),At(Panel(At(Panel(At(fresh,Dock.Right),At(ask,Dock.Right),question),Dock.Bottom),chat),Dock.Right,440),Panel(At(new StackPanel{Orientation=Orientation.Horizontal,Children={smaller,larger}},Dock.Top),new ScrollViewer{Content=verses}));
  books.ItemsSource=bible.books.Select((b,i)=>new BookChoice{Index=i,Name=b.name}).ToList();
  // Picking a book resets the chapter list to 1..N and selects its first chapter.
  books.SelectionChanged+=(_,_)=>{state.book=books.SelectedIndex;chapters.ItemsSource=Enumerable.Range(1,bible.books[state.book].chapters.Length).ToList();chapters.SelectedIndex=0;};
  chapters.SelectionChanged+=(_,_)=>{if(chapters.SelectedIndex>=0){state.chapter=chapters.SelectedIndex;ShowChapter();}};
  // The chapter is kept aside first, because selecting the book runs the handler above, which
  // selects chapter 0 and so overwrites state.chapter.
  var saved=state.chapter;books.SelectedIndex=state.book;chapters.SelectedIndex=saved;
  smaller.Click+=(_,_)=>{Study.Resize(state,-1);ShowChapter();};larger.Click+=(_,_)=>{Study.Resize(state,1);ShowChapter();};
  ask.Click+=(_,_)=>Ask();fresh.Click+=(_,_)=>{conversation.Clear();ChatMarkup.Welcome(chat);};ChatMarkup.Welcome(chat);
  ContentRendered+=(_,_)=>{if(!reader.asked)AskReader();};Closed+=(_,_)=>Study.Save("state.json",state);}
 static T At<T>(T element,Dock side,double width=double.NaN)where T:FrameworkElement{DockPanel.SetDock(element,side);element.Width=width;return element;}
 static DockPanel Panel(params UIElement[] children){var panel=new DockPanel();foreach(var child in children)panel.Children.Add(child);return panel;}
 /// <summary>
 /// Unmarked verses are absent from highlights, so GetValueOrDefault gives 0, Transparent; a click
 /// stores the next index, and from 3 it steps to 0 and the key is removed.
 /// </summary>
 void ShowChapter(){verses.Children.Clear();foreach(var verse in bible.books[state.book].chapters[state.chapter]){var line=new TextBlock{Text=verse.number+"   "+verse.text,FontSize=state.fontSize,Foreground=Light,TextWrapping=TextWrapping.Wrap,Padding=new Thickness(12,4,12,4),Background=Marks[state.highlights.GetValueOrDefault(Study.Key(state,verse.number))]};line.MouseLeftButtonUp+=(_,_)=>line.Background=Marks[Study.Highlight(state,verse.number,Marks.Length)];verses.Children.Add(line);}}
 async void Ask(){var text=question.Text.Trim();if(text.Length==0)return;question.Clear();ChatMarkup.Append(chat,reader.name.Length>0?reader.name:"You",text);conversation.Add(("user",text));var answer=await Study.Ask(reader,conversation);conversation.Add(("assistant",answer));ChatMarkup.Append(chat,"Bible AI",answer);}
 /// <summary>
 /// ShowDialog blocks until the dialog closes; an age that does not parse is kept as null, and
 /// asked is saved as true so the dialog does not come back.
 /// </summary>
 void AskReader(){var name=new TextBox();var age=new TextBox();var ok=new Button{Content="OK",IsDefault=true};var dialog=new Window{Title="Welcome to Versehaven",Owner=this,Width=300,SizeToContent=SizeToContent.Height,Content=new StackPanel{Children={new Label{Content="Your name"},name,new Label{Content="Your age (optional)"},age,ok}}};ok.Click+=(_,_)=>dialog.Close();dialog.ShowDialog();reader.name=name.Text.Trim();reader.age=int.TryParse(age.Text,out var years)?years:null;reader.asked=true;Study.Save("profile.json",reader);}
}
