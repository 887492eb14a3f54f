/*
 * Runs file operations chosen by the event's name against an injected file service, and fills a
 * FileEventResult with whatever each operation reads. The incoming event is cast to FileEvent.
 * Each name check runs in turn without else, so every block whose constant equals the name
 * executes. A name that matches none returns the result with no data set. The myfileService
 * property must be assigned before execute is called.
 */
using AppEvent.Event;
using AppEvent.Result;
using AppEventHandler.Base;
using AppEventHandler.Util;
using Dto;
using Service;
using System;
using System.Drawing;

namespace AppEventHandler.Handler
{
    public class FileEventHandler : IGenericEventHandler<IGenericEvent>
    {
        public IMyFileService myfileService { get; set; }

        public EventResult execute(IGenericEvent Event)
        {
            FileEvent myEvent = Event as FileEvent;
            FileEventResult result = new FileEventResult(EventResult.Result);

            if(Event.getName().Equals(FileEvent.GetById))
            {
                // Metadata and body come from two separate service calls made with the same
                // FileId.
                result.FileDto = myfileService.getFileById(myEvent.FileId);
                result.BodyData = myfileService.getFileBodyByFileId(myEvent.FileId);
            }

            if(Event.getName().Equals(FileEvent.DeleteById))
            {
                myfileService.deleteFileById(myEvent.FileId);
            }

            if(Event.getName().Equals(FileEvent.CreateFile))
            {
                myfileService.createFile(myEvent.MyFile,myEvent.FileBody);
            }

            // Rotation replaces the stored body in place. The body is decoded, turned 90 degrees
            // clockwise through ImgUtil.RotateRight, re-encoded as JPEG whatever its original
            // format, and saved under the same FileId.
            if(Event.getName().Equals(FileEvent.RotateFile))
            {
                // Get body
                byte[] body = myfileService.getFileBodyByFileId(myEvent.FileId);
                // The MemoryStream is never disposed; the Bitmap made inside ImgUtil reads from it
                // until it is encoded.
                Bitmap img = ImgUtil.RotateRight(new System.IO.MemoryStream(body));
                // save body and file
                myfileService.saveFileBody(myEvent.FileId, ImgUtil.ImageToByte(img));
                img = null;
            }

            if(Event.getName().Equals(FileEvent.GetFileBodyByFileId))
            {
                result.BodyData = myfileService.getFileBodyByFileId(myEvent.FileId);
            }

            if(Event.getName().Equals(FileEvent.ListByOwner))
            {
                result.Files = myfileService.ListByOwner(myEvent.OwnerId);
            }

            if (Event.getName().Equals(FileEvent.UpdateMyFile))
            {
                myfileService.updateMyFile(myEvent.MyFile);
            }

            return result;
        }
    }
}
