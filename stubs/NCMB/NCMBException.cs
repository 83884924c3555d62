// Stand-in for the NCMB (NIFTY Cloud mBaaS) Unity SDK's NCMBException: an error with the server's code (e.g. E409001, E401002).
using System;

namespace NCMB
{
    public class NCMBException : Exception
    {
        private readonly string _errorCode;
        private readonly string _errorMessage;

        internal NCMBException(string errorCode, string message)
        {
            _errorCode = errorCode;
            _errorMessage = message;
        }

        public string ErrorCode
        {
            get { return _errorCode; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public override string Message
        {
            get { return _errorMessage; }
        }
    }
}
