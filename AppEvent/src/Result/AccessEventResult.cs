/*
 * Serializable event result that adds a token, an account and a VenderCfg value to the event name
 * held by the EventResult base.
 */
using System;
using AppEvent.Event;
using Dto;

namespace AppEvent.Result
{
    [Serializable]
    public class AccessEventResult : EventResult
    {
        string _Token;
        AccountDto _Account;
        VenderCfgDto _VenderCfg;

        /// <summary>
        /// Only the event name is set here; Token, Account and VenderCfg stay null until assigned.
        /// </summary>
        public AccessEventResult(String eventName) : base(eventName)
        {

        }

        public string Token { get { return _Token; } set { _Token = value; } }
        public AccountDto Account { get { return _Account; } set { _Account = value; } }

        public VenderCfgDto VenderCfg { get { return _VenderCfg; } set { _VenderCfg = value; } }
    }
}
