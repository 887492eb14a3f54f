/*
 * Keeps an in-memory table of logged-in users keyed by a generated token. Every member takes the
 * same lock, so logins can be added, checked, refreshed and removed from several threads.
 */
using System;
using System.Collections.Generic;
using Common.Util;
using Dto;

namespace MyServer.Util {
    public class LoginRepo {
        /// <summary>
        /// Builds a new list on each call, so callers get a snapshot that later logins or removals
        /// do not change.
        /// </summary>
        public List<MyUserDto> ToList {
            get {
                lock (clientLock) {
                    var allLogins = new List<MyUserDto>();
                    foreach (var token in _logins.Keys) {
                        allLogins.Add(_logins[token]);
                    }

                    return allLogins;
                }
            }
        }
        public bool HasToken(string token) {
            lock (clientLock) {
                // Null or empty tokens are rejected up front, because Dictionary.ContainsKey
                // throws on a null key.
                return String.IsNullOrEmpty(token) ? false : _logins.ContainsKey(token);
            }
        }
        public void HeartBeat(string token) {
            lock (clientLock) {
                if (String.IsNullOrEmpty(token)) {
                    return;
                }
                if (_logins.ContainsKey(token)) {
                    // Heartbeats for unknown tokens are ignored silently.
                    _logins[token].LastHeartBeat = DateTime.Now;
                }
            }
        }
        public string AddLogin(string name, string ip) {
            lock (clientLock) {
                // A new short GUID is created for each login, so the same user logging in twice
                // gets two separate entries.
                var token = ShortGuid.NewGuid().ToString();
                _logins.Add(token, new MyUserDto {UserName = name, Ip = ip, Token = token, LastLogin = DateTime.Now});
                return token;
            }
        }
        public void RemoveLogin(string token) {
            lock (clientLock) {
                if (String.IsNullOrEmpty(token)) {
                    return;
                }
                if (_logins.ContainsKey(token)) {
                    _logins.Remove(token);
                }
            }
        }
        #region Fields

        private readonly Dictionary<string, MyUserDto> _logins = new Dictionary<string, MyUserDto>();
        private readonly object clientLock = new object();

        #endregion
    }
}
