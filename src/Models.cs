/*
 * Data shapes for a Bible made of books, chapters and numbered verses, for the saved reading
 * position, font size and highlights, and for a reader profile. The entry point runs the main
 * window and shows any escaping exception in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
namespace BibleStudy;
public class Verse{public int number{get;set;}public string text{get;set;}="";}
public class Book{public string name{get;set;}="";public Verse[][] chapters{get;set;}=Array.Empty<Verse[]>();}
public class Bible{public Book[] books{get;set;}=Array.Empty<Book>();}
public class StudyState{public int book{get;set;}public int chapter{get;set;}public int fontSize{get;set;}=19;public Dictionary<string,int> highlights{get;set;}=new();}
/// <summary>
/// Index is zero-based, so Index 0 displays as "01", three spaces, then the name.
/// </summary>
public class BookChoice{public int Index;public string Name="";public override string ToString()=>(Index+1).ToString("00")+"   "+Name;}
public static class Program{[STAThread]public static void Main(){try{new Application().Run(new MainWindow());}catch(Exception e){MessageBox.Show(e.Message,"Versehaven could not open");}}}
public class ReaderProfile{public string name{get;set;}="";public int? age{get;set;}public bool asked{get;set;}}
