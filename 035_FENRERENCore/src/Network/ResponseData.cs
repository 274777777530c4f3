/*
 * Parses a JSON reply into a status code string, a payload dictionary and an error message. Null
 * or empty input, or JSON that JsonUtil can't turn into a dictionary, leaves all three null.
 */
using System;
using System.Collections.Generic;
using FENREREN.Lib.JsonUtil;

namespace FENREREN.Core.Network
{

    internal class ResponseData{
        private const string STATUS_CODE = "statusCode";
        private const string PAYLOAD = "payload";
        private const string ERROR = "errorMessage";

        public ResponseData (string data)
        {
            if (data != null && data.Length > 0) {
                // JsonUtil Deserilaize
                Dictionary<String, object> fields = JsonUtil.Deserialize(data);

                if (fields != null) {
                    if (fields.ContainsKey(STATUS_CODE)) {
                        // A string status is kept as is; a numeric one arrives boxed as long and
                        // is turned into text, e.g. 200 becomes "200".
                        try {
                            // Primary number for statusCode is long
                            this.statusCode = (String)fields[STATUS_CODE];
                        } catch (System.InvalidCastException) {
                            this.statusCode = string.Empty + (long) fields[STATUS_CODE];
                        }
                    } else {
                        // A parsed reply that has no statusCode field is reported as 500.
                        this.statusCode = "500"; // Default error code
                    }

                    if (fields.ContainsKey(PAYLOAD)) {
                        // The as cast gives null when the payload isn't a JSON object.
                        this.payload = fields[PAYLOAD] as Dictionary<String, object>;
                    }

                    if (fields.ContainsKey(ERROR)) {
                        this.errorMessage = (String)fields[ERROR];
                    }
                }
            }
        }  

        public String statusCode
        {
            get;
            set;
        }

        public Dictionary<String, object> payload
        {
            get;
            set;
        }

        public String errorMessage
        {
            get;
            set;
        }
    }
}
