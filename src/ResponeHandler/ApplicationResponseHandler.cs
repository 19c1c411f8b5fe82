using LorviVan.Extensions;

namespace LorviVan.ResponeHandler
{
    /// <summary>
    /// Turns a repository's result text into the reply envelope: text that carries "Error" is a
    /// failure (code 804), anything else succeeds (code 200) with the text as its object. Each
    /// call is logged under its endpoint name and track id.
    /// </summary>
    public class ApplicationResponseHandler
    {
        public ApplicationMessages ResponseHandler(string _Result, string _InputJson, string _PostName, string _TrackID)
        {
            var message = new ApplicationMessages();
            if (_Result == null || _Result.Contains("Error"))
            {
                message.IsOk = false;
                message.Code = "804";
                message.ErrorMessage = _Result;
                message.Object = _Result;
            }
            else
            {
                message.IsOk = true;
                message.Code = "200";
                message.ErrorMessage = "Success";
                message.Object = _Result;
            }
            LogWriter.Write("RESPONSE", _PostName + " | " + _TrackID + " | " + _InputJson + " | " + _Result);
            return message;
        }
    }
}
