// Stand-in for the fastJSON library, which no registry here serves: DeepCopy hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace fastJSON
{
    public static class JSON
    {
        /// <summary>
        /// Returns an independent copy of obj, made by writing it to JSON and reading it back.
        /// </summary>
        public static T DeepCopy<T>(T obj)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
        }
    }
}
