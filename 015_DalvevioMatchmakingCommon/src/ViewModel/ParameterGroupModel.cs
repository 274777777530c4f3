/*
 * A parameter together with its values, as plain strings and as full value records.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class ParameterGroupModel : ParameterGroupBaseModel
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add items straight away.
        /// </summary>
        public ParameterGroupModel()
        {

            ParameterValues = new List<String>();
            ParameterValuesFullInfo = new List<ParameterValueModel>();
        }
        public List<String> ParameterValues { get; set; }
        public List<ParameterValueModel> ParameterValuesFullInfo { get; set; }
    }
}
