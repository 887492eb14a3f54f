/*
 * Manages staff resources and their working hours on top of the resource, working-hour and
 * main-service collaborators. getResources runs a raw SQL join that QryToItems decodes. The other
 * listings translate entities to ResourceInfoDto and attach each resource's working hours and its
 * vender name from the vender dictionary. The move methods swap two neighbours within one vender
 * and renumber that vender's group 0..n-1. The time-window getActiveResources also flags
 * appointment overlaps and gaps in working hours.
 */
using Common;
using Common.Util;
using Dao;
using Dto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Service
{
    public class ResourceService : IResourceService
    {
        /// <summary>
        /// The collaborators are public settable properties and none is created here, so each must
        /// be assigned before any method that uses it runs.
        /// </summary>
        public IAppSettingDao settingDao { get; set; }
        public IResourceDao resourceDao { get; set; }
        public IAppMainService mainService { get; set; }
        public IWorkingHourDao whDao { get; set; }

        /// <summary>
        /// Decodes baseQry rows by position, so indexes 0 to 13 must stay in step with that select
        /// list. Name becomes the display name followed by ResourceNo in parentheses. IsActive is
        /// true for any flag above zero.
        /// </summary>
        private IList<ResourceItem> QryToItems(IList<object[]> qry)
        {
            IList<ResourceItem> ret = new List<ResourceItem>();
            foreach (var row in qry)
            {
                ResourceItem item = new ResourceItem();
                item.Id = row[0] as string;
                var empName = row[1] as string;
                if (!String.IsNullOrEmpty(empName))
                {
                    // baseQry builds Name as last name, comma, space, first name, so an empty last
                    // name leaves a leading comma. Example: no last name and first name Ann give
                    // ", Ann", which becomes " Ann" here (the space stays), then " Ann(7)" for
                    // ResourceNo 7.
                    if (empName.Length > 0 && empName[0] == ',')
                    {
                        try
                        {
                            empName = empName.Substring(1);
                        }
                        catch { }
                    }
                }
                item.Name = empName + "(" + row[2] + ")";
                item.VenderId = row[3] as string;
                item.VenderName = row[4] as string;
                item.FirstName = row[5] as string;
                item.LastName = row[6] as string;
                item.Title = row[7] as string;
                // Convert.ToInt16 maps null to 0, so a null flag reads as inactive.
                var activeFlag = Convert.ToInt16(row[8]);
                item.IsActive = activeFlag > 0;
                item.Extra = row[9] as string;
                item.Email = row[10] as string;
                item.HourRate = Convert.ToInt16(row[11]);
                item.RateType = row[12] as string;
                item.DisplayOrder = Convert.ToInt16(row[13]);
                ret.Add(item);
            }

            return ret;
        }

        public IList<ResourceItem> getResources()
        {
            String qry = baseQry;

            // baseQry ends in a space, so this clause appends cleanly. The name alias is the
            // combined "last, first" string, so rows sort with last name first.
            qry += "order by name asc ";

            return QryToItems(resourceDao.QueryList(qry, null));
        }

        /// <summary>
        /// The left join keeps resources whose VenderId has no VenderCfg row; their VenderName is
        /// null.
        /// </summary>
        private String baseQry = "select ri.id, coalesce(ri.lastname,'')||', '||coalesce(ri.firstname,'') as Name, "
                    + "ri.ResourceNo, "
                    + "ri.VenderId, v.Name as VenderName, ri.FirstName, ri.LastName, ri.Title, ri.IsActive, "
                    + "ri.Extra, ri.Email, ri.HourRate, ri.RateType, ri.DisplayOrder "
                    + "from resourceinfo ri left join VenderCfg v on v.Id = ri.VenderId ";

        /// <summary>
        /// LocationName comes from the Dictionary indexer, so a LocationId absent from the vender
        /// dictionary throws KeyNotFoundException and the whole call fails.
        /// </summary>
        public IList<TimeSpanInfoDto> getAllWorkingHours()
        {
            var venderDic = mainService.getVenderCfgAsDic();
            var list = whDao.List();
            var ret = new List<TimeSpanInfoDto>();
            TimeSpanInfoDto dto = null;
            foreach (var item in list)
            {
                dto = item.TranslateTo<TimeSpanInfoDto>();
                dto.LocationName = venderDic[dto.LocationId].Name;
                ret.Add(dto);
            }
            return ret;
        }

        /// <summary>
        /// Uses the same mapping as getAllWorkingHours but only for one resource's rows. The
        /// listing methods call it once per resource, so the vender dictionary is fetched again
        /// each time.
        /// </summary>
        public IList<TimeSpanInfoDto> getWorkingHoursByResource(string resourceId)
        {
            var venderDic = mainService.getVenderCfgAsDic();
            var list = whDao.List(resourceId);
            var ret = new List<TimeSpanInfoDto>();
            TimeSpanInfoDto dto = null;
            foreach (var item in list)
            {
                dto = item.TranslateTo<TimeSpanInfoDto>();
                dto.LocationName = venderDic[dto.LocationId].Name;
                ret.Add(dto);
            }
            return ret;
        }

        public void deleteWorkingHours(string resourceId)
        {
            whDao.DeleteByResource(resourceId);
        }

        /// <summary>
        /// Copies the DTO fields onto a new entity and saves it. No overlap with existing hours is
        /// checked here.
        /// </summary>
        public void addWorkingHour(TimeSpanInfoDto data)
        {
            var entity = new TimeSpanInfo();
            entity.PopulateWith(data);
            whDao.Save(entity);
        }

        /// <summary>
        /// A resource whose VenderId is missing from the vender dictionary makes the indexer throw.
        /// OrderBy is stable, so ties keep resourceDao.List() order. Because DisplayOrder is
        /// counted per vender, vender A at 0 and 1 plus vender B at 0 gives both order-0 rows
        /// first, then A's order-1 row.
        /// </summary>
        public IList<ResourceInfoDto> getAllResources()
        {
            var list = new List<ResourceInfoDto>();
            var venderDic = mainService.getVenderCfgAsDic();
            var allEntries = resourceDao.List();
            ResourceInfoDto dto;
            foreach (var entry in allEntries)
            {
                dto = entry.TranslateTo<ResourceInfoDto>();
                dto.WorkingHours = getWorkingHoursByResource(dto.Id);
                dto.VenderName = venderDic[dto.VenderId].Name;
                list.Add(dto);
            }

            list = list.OrderBy(x => x.DisplayOrder).ToList();

            return list;
        }

        /// <summary>
        /// Works like getAllResources but starts from resourceDao.ListActive().
        /// </summary>
        public IList<ResourceInfoDto> getActiveResources()
        {
            var list = new List<ResourceInfoDto>();
            var venderDic = mainService.getVenderCfgAsDic();
            var allEntries = resourceDao.ListActive();
            ResourceInfoDto dto;
            foreach (var entry in allEntries)
            {
                dto = entry.TranslateTo<ResourceInfoDto>();
                dto.WorkingHours = getWorkingHoursByResource(dto.Id);
                dto.VenderName = venderDic[dto.VenderId].Name;
                list.Add(dto);
            }

            list = list.OrderBy(x => x.DisplayOrder).ToList();

            return list;
        }

        /// <summary>
        /// Returns null when no entity has this id. Otherwise it fills working hours and vender
        /// name as the listings do.
        /// </summary>
        public ResourceInfoDto findResourceById(string id)
        {
            var entity = resourceDao.Get(id);
            if (entity == null) return null;
            var venderDic = mainService.getVenderCfgAsDic();
            var dto = entity.TranslateTo<ResourceInfoDto>();
            dto.WorkingHours = getWorkingHoursByResource(dto.Id);
            dto.VenderName = venderDic[dto.VenderId].Name;
            return dto;
        }

        /// <summary>
        /// Returns false without writing when no entity has data.Id. Otherwise it copies data onto
        /// the loaded entity and updates it.
        /// </summary>
        public bool updateResource(ResourceInfoDto data)
        {
            var ent = resourceDao.Get(data.Id);
            if (ent == null) return false;

            ent.PopulateWith(data);
            resourceDao.Update(ent);
            return true;
        }

        /// <summary>
        /// All resources are listed only to count them. The new DisplayOrder is that total across
        /// every vender and replaces the DTO's value; for example, three existing resources give
        /// DisplayOrder 3. An empty RateType defaults to BASE. The method returns true whenever it
        /// returns.
        /// </summary>
        public bool createResource(Dto.ResourceInfoDto data)
        {
            var list = resourceDao.List();
            var emp = new Dao.ResourceInfo();
            emp.PopulateWith(data);

            if (String.IsNullOrEmpty(emp.RateType))
                emp.RateType = ResourceRateType.BASE.ToString();

            emp.DisplayOrder = list.Count;
            resourceDao.Save(emp);
            return true;
        }

        /// <summary>
        /// Saves one working-hour row for each day from Monday to Friday, all with the same time
        /// arguments. No weekend rows are created.
        /// </summary>
        public void InitialByResource(string resourceId, string venderId)
        {
            whDao.Save((new TimeSpanInfoDto(resourceId, venderId, DayOfWeek.Monday, 9, 0, 17, 0)).TranslateTo<TimeSpanInfo>());
            whDao.Save((new TimeSpanInfoDto(resourceId, venderId, DayOfWeek.Tuesday, 9, 0, 17, 0)).TranslateTo<TimeSpanInfo>());
            whDao.Save((new TimeSpanInfoDto(resourceId, venderId, DayOfWeek.Wednesday, 9, 0, 17, 0)).TranslateTo<TimeSpanInfo>());
            whDao.Save((new TimeSpanInfoDto(resourceId, venderId, DayOfWeek.Thursday, 9, 0, 17, 0)).TranslateTo<TimeSpanInfo>());
            whDao.Save((new TimeSpanInfoDto(resourceId, venderId, DayOfWeek.Friday, 9, 0, 17, 0)).TranslateTo<TimeSpanInfo>());
        }

        /// <summary>
        /// Builds a placeholder resource with an HOURLY rate. When createResource returns true, it
        /// calls InitialByResource with dto.Id and the vender.
        /// </summary>
        public void CreateSampleResource(string venderId)
        {
            var dto = new ResourceInfoDto() { FirstName = "", LastName = "Sample Resource",
                                RateType = ResourceRateType.HOURLY.ToString(), Title = "No Title",
                                Extra = "Permit: 1234567890", Email = "email@domain.com",
                                DisplayOrder = 0, IsActive = true, VenderId = venderId };

            if (createResource(dto))
            {
                InitialByResource(dto.Id, venderId);
            }
        }

        /// <summary>
        /// Swaps the resource with the one before it among the same vender's resources, ordered by
        /// DisplayOrder, then renumbers and updates that whole group. Example: A 0, B 2, C 5;
        /// moving C up gives A 0, C 1, B 2, so gaps close too.
        /// </summary>
        public void MoveUpResource(string id)
        {
            // get the item to be moved
            var entity = resourceDao.Get(id);

            //get the entry list with same vender
            var list = resourceDao.List();
            list = list.Where(x => x.VenderId == entity.VenderId).OrderBy(x => x.DisplayOrder).ToList();
            int itemIndex = -1, i = 0;
            foreach (var item in list)
            {
                if (item.Id.Equals(id))
                {
                    itemIndex = i;
                    break;
                }
                i++;
            }

            // An index of -1 means the id is not in the vender group, and 0 means it is already
            // first. In both cases no row changes.
            if (itemIndex <= 0) return;

            //swap
            var temp = list[itemIndex - 1];
            list[itemIndex - 1] = list[itemIndex];
            list[itemIndex] = temp;

            //re-index
            int j = 0;
            foreach (var item in list)
            {
                item.DisplayOrder = j;
                resourceDao.Update(item);
                j++;
            }
        }

        /// <summary>
        /// Mirrors MoveUpResource: it swaps the resource with the next one of the same vender, then
        /// renumbers the group.
        /// </summary>
        public void MoveDownResource(string id)
        {
            // get the item to be moved
            var entity = resourceDao.Get(id);

            //get the entry list with same vender
            var list = resourceDao.List();
            list = list.Where(x => x.VenderId == entity.VenderId).OrderBy(x => x.DisplayOrder).ToList();
            int itemIndex = -1, i = 0;
            foreach (var item in list)
            {
                if (item.Id.Equals(id))
                {
                    itemIndex = i;
                    break;
                }
                i++;
            }

            // Returns when the id is not in the group or is already last. With three rows, index 2
            // plus 1 equals the count 3.
            if (itemIndex < 0 || (itemIndex + 1) >= list.Count) return;

            //swap
            var temp = list[itemIndex + 1];
            list[itemIndex + 1] = list[itemIndex];
            list[itemIndex] = temp;

            //re-index
            int j = 0;
            foreach (var item in list)
            {
                item.DisplayOrder = j;
                resourceDao.Update(item);
                j++;
            }
        }

        /// <summary>
        /// Lists active resources. Each one booked as primary or secondary resource in an
        /// overlapping non-cancelled appointment is marked ApptConflict. Each one for which
        /// CheckAvail returns false for the window and vender is marked WorkingHourConflict.
        /// </summary>
        public IList<ResourceInfoDto> getActiveResources(DateTime apptStart, DateTime apptEnd, String venderId)
        {
            string sql = "select r.id from appt a left join resourceinfo r on r.id = a.resourceid or r.id = a.secresourceid ";

            // The strict comparisons treat back-to-back bookings as free: an appointment ending at
            // 11:00 does not conflict with a window starting at 11:00. The query spans all
            // venders; venderId only reaches the working-hour check.
            sql += "where a.EndTime > :apptStart and a.StartTime < :apptEnd and a.Status <> 'CANCELLED' group by r.id";

            var dic = new Dictionary<string, object>();
            dic.Add("apptStart", apptStart);
            dic.Add("apptEnd", apptEnd);

            IList<Object> ids = resourceDao.QuerySingleColumn(sql, dic);

            // Each id is preceded by a comma; an id is looked up between commas, so only a whole
            // id matches.
            string conflictIds = "";
            if (ids != null)
            {
                foreach (var id in ids)
                    conflictIds += "," + id;
            }

            // A fresh list is built here. ApptConflict is only assigned on a match, so other items
            // keep the value the fresh list gives them.
            var list = getActiveResources();
            foreach (var item in list)
            {
                // Example: ids a and bc give ",a,bc,". Resource b searches for ",b," and does not
                // match.
                if ((conflictIds + ",").Contains("," + item.Id + ","))
                    item.ApptConflict = true;

                item.WorkingHourConflict = !item.CheckAvail(apptStart, apptEnd, venderId);
            }

            return list;
        }

        /// <summary>
        /// The GROUP BY returns each distinct title once, sorted descending. Null or empty titles
        /// are skipped, as is any value that the as cast turns into null.
        /// </summary>
        public IList<string> getTitles()
        {
            string sql = "select r.Title from resourceinfo r group by r.Title order by r.Title desc";

            IList<string> ret = new List<string>();
            IList<Object> titles = resourceDao.QuerySingleColumn(sql, null);
            if (titles != null)
            {
                foreach (var t in titles)
                {
                    if (String.IsNullOrEmpty(t as string)) continue;
                    ret.Add(t as string);
                }
            }

            return ret;
        }
    }
}
