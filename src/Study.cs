using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
namespace BibleStudy;
/// <summary>
/// Loading, saving and the Bible AI call, with no WPF type so that tests reach them. Saved files live in Folder.
/// </summary>
public static class Study{
 public static string Folder=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),"Versehaven");
 static HttpClient Http=new();
 public static Bible LoadBible()=>JsonSerializer.Deserialize<Bible>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory,"bible.json")))!;
 public static T Load<T>(string name)where T:new(){var path=Path.Combine(Folder,name);return File.Exists(path)?JsonSerializer.Deserialize<T>(File.ReadAllText(path))??new T():new T();}
 public static void Save<T>(string name,T value){Directory.CreateDirectory(Folder);File.WriteAllText(Path.Combine(Folder,name),JsonSerializer.Serialize(value));}
 public static void Resize(StudyState state,int step)=>state.fontSize=Math.Max(10,state.fontSize+step);
 public static string Key(StudyState state,int verse)=>$"{state.book}:{state.chapter}:{verse}";
 /// <summary>
 /// Steps a verse to its next colour of the given count; colour 0, none, is not kept.
 /// </summary>
 public static int Highlight(StudyState state,int verse,int colours){var key=Key(state,verse);var next=(state.highlights.GetValueOrDefault(key)+1)%colours;if(next==0)state.highlights.Remove(key);else state.highlights[key]=next;return next;}
 /// <summary>
 /// Posts the system message, with the reader's name and age, and the conversation to an OpenAI-style
 /// chat-completions service: VERSEHAVEN_AI_URL where set, else OpenAI's. An error status throws.
 /// </summary>
 public static async Task<string> Ask(ReaderProfile reader,List<(string role,string content)> conversation){var system="You are Bible AI, a kind guide to Scripture."+(reader.name.Length>0?" The reader is "+reader.name+".":"")+(reader.age is int age?$" They are {age} years old.":"");var request=new HttpRequestMessage(HttpMethod.Post,Environment.GetEnvironmentVariable("VERSEHAVEN_AI_URL")??"https://api.openai.com/v1/chat/completions"){Content=JsonContent.Create(new{model="gpt-4o-mini",messages=new[]{new{role="system",content=system}}.Concat(conversation.Select(m=>new{m.role,m.content}))})};request.Headers.Authorization=new("Bearer",Environment.GetEnvironmentVariable("OPENAI_API_KEY"));var response=(await Http.SendAsync(request)).EnsureSuccessStatusCode();using var json=JsonDocument.Parse(await response.Content.ReadAsStringAsync());return json.RootElement.GetProperty("choices")[0].GetProperty("message").GetProperty("content").GetString()!;}
}
