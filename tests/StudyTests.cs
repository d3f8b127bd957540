/*
 * Unit tests for Study: the shipped Bible's shape, font-size bounds, highlight cycling, a save and
 * load round trip, and Ask's request and reply, checked against a local HttpListener.
 */
using System.Net;
using System.Text.Json;
using BibleStudy;
using Xunit;
public class StudyTests{
 /// <summary>
 /// xUnit builds a new instance per test, so each test saves into its own empty temporary folder.
 /// </summary>
 public StudyTests(){Study.Folder=Directory.CreateTempSubdirectory().FullName;}
 [Fact]public void ShippedBibleLoadsIntoBooksChaptersAndVerses(){var bible=Study.LoadBible();Assert.Equal(2,bible.books[0].chapters.Length);Assert.Equal(5,bible.books[1].chapters[0][0].number);}
 /// <summary>
 /// From the default 19, one step gives 20; twenty steps down stop at the floor of 10.
 /// </summary>
 [Fact]public void FontSizeStepsByOneAndStaysReadable(){var state=new StudyState();Study.Resize(state,1);Assert.Equal(20,state.fontSize);for(int i=0;i<20;i++)Study.Resize(state,-1);Assert.Equal(10,state.fontSize);}
 /// <summary>
 /// With three colours the first call stores 1, the second 2, and the third wraps to 0 and drops
 /// the key.
 /// </summary>
 [Fact]public void HighlightStepsThroughColoursAndBackToNone(){var state=new StudyState{book=1,chapter=2};Study.Highlight(state,5,3);Assert.Equal(2,Study.Highlight(state,5,3));Assert.Equal(2,state.highlights["1:2:5"]);Assert.Equal(0,Study.Highlight(state,5,3));Assert.Empty(state.highlights);}
 [Fact]public void StateStartsAtDefaultsAndComesBackAsSaved(){var fresh=Study.Load<StudyState>("state.json");Assert.Equal((0,0,19),(fresh.book,fresh.chapter,fresh.fontSize));Study.Save("state.json",new StudyState{book=1,chapter=2,fontSize=23,highlights={["1:2:5"]=3}});var back=Study.Load<StudyState>("state.json");Assert.Equal((1,2,23,3),(back.book,back.chapter,back.fontSize,back.highlights["1:2:5"]));}
 [Fact]public async Task AskSendsReaderAndConversationAndReturnsTheAnswer(){
  var listener=new HttpListener();listener.Prefixes.Add("http://localhost:5087/");listener.Start();Environment.SetEnvironmentVariable("VERSEHAVEN_AI_URL","http://localhost:5087/");
  // Ask is started but not awaited, so its request can be taken and answered by hand.
  var ask=Study.Ask(new ReaderProfile{name="Ruth",age=30},[("user","Who?"),("assistant","Boaz."),("user","Why?")]);var context=await listener.GetContextAsync();
  var messages=JsonDocument.Parse(context.Request.InputStream).RootElement.GetProperty("messages").EnumerateArray().Select(m=>m.GetProperty("role")+":"+m.GetProperty("content"));
  Assert.Matches("^system:.*Ruth.*30",messages.First());Assert.Equal(["user:Who?","assistant:Boaz.","user:Why?"],messages.Skip(1));
  context.Response.OutputStream.Write("{\"choices\":[{\"message\":{\"content\":\"**Grace**\"}}]}"u8);context.Response.Close();Assert.Equal("**Grace**",await ask);
  // A 500 status makes EnsureSuccessStatusCode throw HttpRequestException.
  ask=Study.Ask(new ReaderProfile(),[]);context=await listener.GetContextAsync();context.Response.StatusCode=500;context.Response.Close();await Assert.ThrowsAsync<HttpRequestException>(()=>ask);}
}
