/*
 * Serves GET /getresult, passing the eancode query value to the Sybase lookup and returning its
 * strings as JSON.
 */
namespace ReaderService
{
    using Nancy;
    using Newtonsoft.Json;


    public class HelloModule : NancyModule
    {
        public HelloModule()
        {
            Get<string>("/getresult", args =>
             {
                 var eancode = Request.Query["eancode"];
                 var datalist = Program.GetResult(eancode);
                 // Wrapped in an object, so the JSON has a datalist property.
                 return JsonConvert.SerializeObject(new
                 {
                     datalist
                 });
             });
        } 
          
    }
}
