using System.Collections.Generic;

namespace GameHTTP
{
    /// <summary>
    /// The game server's answer to an HTTPRequest: code, a ServerErrorCode (0 on success).
    /// </summary>
    public class HTTPMessage
    {
        public int code;

        public HTTPMessage(int code)
        {
            this.code = code;
        }

        public bool isSuccess
        {
            get { return code == (int)ServerErrorCode.NO_ERROR; }
        }

        /// <summary>
        /// Reads the server's JSON {"code": 0, "data": {...}}; text that is not such an object is
        /// a MESSAGE_DECODE_FAIL answer.
        /// </summary>
        public static HTTPMessage Parse(string json)
        {
            Dictionary<string, object> answer = null;
            try
            {
                answer = JsonUtils.ParseDictionary(json);
            }
            catch (System.Text.Json.JsonException)
            {
            }
            if (answer == null || !answer.ContainsKey("code"))
            {
                return new HTTPMessage((int)ServerErrorCode.MESSAGE_DECODE_FAIL);
            }
            return new HTTPMessage(DictionaryConvert.intValue(answer, "code"));
        }
    }
}
