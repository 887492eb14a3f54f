/*
 * Declares logging: a general Log call with a type and a ref id, Info, Error and Warn with and
 * without a ref id, and reads of logs for one ref id or for all.
 */
using System;
using Common;
using Dto;
using Dao;

namespace Service
{
    public interface ILogService
    {
        void Log(String msg, String op, LogType type, String refId);

        void Info(String msg, String op);

        void Error(String msg, String op);

        void Warn(String msg, String op);

        /// <summary>
        /// The three-string overloads take refId before op. Both are strings, so swapped arguments
        /// still compile.
        /// </summary>
        void Info(string msg, string refId, string op);

        void Error(string msg, string refId, string op);

        void Warn(string msg, string refId, string op);

        SysLog[] getLogs(string refId);
        SysLog[] getLogs();
    }
}
