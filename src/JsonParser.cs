/*
 * Converts objects to and from JSON with Newtonsoft.Json through two pairs of methods.
 * SerializeObject and DeserializeObject use a fixed config.json inside a given folder, while
 * WriteToJsonFile and ReadFromJsonFile take a full file path. Only SerializeObject catches errors;
 * the other three let exceptions reach the caller.
 */
namespace IOFlasher
{
    using System;
    using System.IO;
    using Newtonsoft.Json;

    public static class JsonParser
    {
        public static string SerializeObject(object obj, string fileName)
        {
            // The folder path gets a backslash appended, so "proj" leads to the file
            // "proj\config.json".
            string file = fileName + "\\";

            try
            {
                string json = null;

                // The object is serialized twice: once into the string that is returned, and once
                // streamed into the file.
                json = JsonConvert.SerializeObject(obj);

                // CreateText creates the file or overwrites an existing one.
                using (StreamWriter sw = File.CreateText(file + "config.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(sw, obj);
                }

                return json;
            }
            catch (Exception)
            {
                
            }

            // Reached only after an exception, so a null result means nothing was returned,
            // whether or not the file was written.
            return null;
        }

        /// <summary>
        /// Reads the same folder\config.json path that SerializeObject writes. A missing file
        /// throws to the caller.
        /// </summary>
        public static T DeserializeObject<T>(string filePath) where T : new()
        {
            var file = filePath+"\\config.json";

            using (StreamReader sr = File.OpenText(file))
            {
                JsonSerializer serializer = new JsonSerializer();
                var desializedObject = (T)serializer.Deserialize(sr, typeof(T));
                return desializedObject;
            }
        }
        /// <summary>
        /// When append is false the file is replaced; when it is true the JSON text is added after
        /// the existing content. The finally block closes the writer even when writing throws.
        /// </summary>
        public static void WriteToJsonFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            TextWriter writer = null;
            try
            {
                var contentsToWriteToFile = Newtonsoft.Json.JsonConvert.SerializeObject(objectToWrite);
                writer = new StreamWriter(filePath, append);
                writer.Write(contentsToWriteToFile);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// Reads the whole file into memory before parsing it. The reader is closed in the finally
        /// block whether or not parsing succeeds.
        /// </summary>
        public static T ReadFromJsonFile<T>(string filePath) where T : new()
        {
            TextReader reader = null;
            try
            {
                reader = new StreamReader(filePath);
                var fileContents = reader.ReadToEnd();
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(fileContents);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
    }
}
