/*
 * Holds the inputs for one file operation, chosen by passing one of the static names to the
 * constructor. FileId, OwnerId, MyFile and FileBody carry what that operation needs. The overrides
 * create FileEventResult objects named for success or fault.
 */
using Dto;
using System;

namespace AppEvent.Event {
    [Serializable]
    public class FileEvent : BaseEvent {

        public static String GetById = "FileEvent.GetById";
        public static String DeleteById = "FileEvent.DeleteById";
        public static String RotateFile = "FileEvent.RotateFile";
        public static String CreateFile = "FileEvent.CreateFile";
        public static String GetFileBodyByFileId = "FileEvent.GetFileBodyByFileId";
        public static String ListByOwner = "FileEvent.ListByOwner";
        public static String UpdateMyFile = "FileEvent.UpdateMyFile";

        public string FileId;
        public MyFileDto MyFile { get; set; }
        /// <summary>
        /// Raw file content, null unless the caller assigns it.
        /// </summary>
        public byte[] FileBody { get; set; }

        public FileEvent(String eventName) : base(eventName) { }

        public String OwnerId { get; set; }

        public override EventResult FaultResult()
        {
            return new AppEvent.Result.FileEventResult(EventResult.Fault);
        }

        public override EventResult SuccessResult()
        {
            return new AppEvent.Result.FileEventResult(EventResult.Result);
        }

        override public String[] getAsyncEvents()
        {
            // Lists all seven declared names, in a different order from their declaration,
            // building a new array on each call.
            return new String[] { 
                GetById, 
                RotateFile, 
                CreateFile,
                DeleteById, 
                GetFileBodyByFileId,
                ListByOwner,
                UpdateMyFile}; 
        }
    }
}
