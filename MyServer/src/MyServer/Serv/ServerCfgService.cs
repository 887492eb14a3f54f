/*
 * Loads and saves the server configuration as XML at a fixed path. Get always returns an object,
 * falling back to a fresh ServerCfg. Update replaces the whole file.
 */
using System.IO;
using System.Xml.Serialization;
using Common.Util;
using Dto;

namespace MyServer.Serv {
    public class ServerCfgService {
        public FileInfo File {
            get { return new FileInfo(AppUtil.ServerCfgPath); }
        }
        public ServerCfg Get() {
            var cfg = new ServerCfg();

            // Any exception while reading or deserialising is swallowed, so a missing or corrupt
            // file yields the default ServerCfg.
            try {
                if (File.Exists) {
                    var serializer = new XmlSerializer(typeof (ServerCfg));

                    using (Stream s = File.OpenRead()) {
                        cfg = serializer.Deserialize(s) as ServerCfg;
                    }
                }
            }
            catch {}

            return cfg;
        }
        public void Update(ServerCfg data) {
            var serializer = new XmlSerializer(typeof (ServerCfg));
            // The old file is deleted first so that OpenWrite starts from an empty file rather
            // than overwriting the start of a longer one.
            if (File.Exists) {
                File.Delete();
            }
            using (Stream s = File.OpenWrite()) {
                serializer.Serialize(s, data);
                s.Close();
            }
        }
    }
}
