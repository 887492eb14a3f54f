/*
 * Declares stored files. Metadata is kept as MyFileDto, apart from the byte body. Creating a file
 * takes both, while the body can also be saved, read and deleted on its own. Metadata can be
 * updated, looked up by id and listed by owner.
 */
using Common.Util;
using Dao;
using Dto;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Service
{
    public interface IMyFileService
    {
        byte[] getFileBodyByFileId(string id);

        void createFile(MyFileDto file, byte[] bodyData);

        void saveFileBody(string fileId, byte[] bodyData);

        void deleteFileById(string id);

        void deleteFileBodyByFileId(string custId, string id);

        IList<MyFileDto> ListByOwner(string ownerId);

        void updateMyFile(MyFileDto data);

        MyFileDto getFileById(String fileId);
    }
}
