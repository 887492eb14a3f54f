/*
 * Handles user accounts: creating, reading, updating, opening, closing, changing passwords and
 * checking logins, all through accountDao. An account's roles are stored as one comma-separated id
 * string in Permissions. roleItemsToStr writes that string, and getRoleListByAccountId reads it
 * back into role objects. Each password is stored as an AppUtil.HashStringSHA1 hash together with
 * its own salt, and Login repeats the same hashing to check a password. List views come from the
 * joined SQL in baseQry, whose column order QryToItems reads by position.
 */
using System;
using System.Collections.Generic;
using Dao;
using Dao.Generic;
using Dto;
using Common.Util;
using AppResource;
using Common.AppException;
using Common;
using System.Data;

namespace Service{

	public class AccountService : BaseService, IAccountService {
		public IAccountDao accountDao { get; set; }
		public IRoleService roleService { get; set; }
		public IResourceService resourceService { get; set; }
		public IAppMainService mainService { get; set; }
		
		/// <summary>
		/// Keeps only the enabled roles and joins their ids with commas, for example A (enabled), B
		/// (disabled), C (enabled) gives "A,C"; a null list or one with nothing enabled gives an
		/// empty string.
		/// </summary>
		private string roleItemsToStr(IList<RoleCheckBoxItem> roles) {
			IList<string> ids = new List<string>();
			if(roles != null) {
				foreach(RoleCheckBoxItem role in roles) {
					if(role.IsEnabled) {
						ids.Add(role.Id);
					}
				}
			}
			return string.Join(",", ids);
		}
		
		public AccountDto getAccountByName(String accountName){
			
			Account acc = accountDao.GetByName(accountName);
			// The name lookup only finds the id; getAccountById then builds the full DTO with
			// roles, permissions and names.
			AccountDto dto = acc == null ? null : getAccountById(acc.Id);
			
			
			if(dto != null)
				dto.VenderName = mainService.getVenderCfgById(dto.VenderId).Name;
			
			return dto;
		}
		
		public AccountDto getAccountById(String id){
			Account account = accountDao.Get(id);
			if(account == null) return null;
			AccountDto accountDto = account.TranslateTo<AccountDto>();
			
			//populate account role;
			accountDto.RoleList = this.getRoleListByAccountId(id);			
			
			// Permissions are worked out from the role objects just loaded, so RoleList must be
			// filled before this line.
			accountDto.PermissionList = roleService.getPermissionsByRoles(accountDto.RoleList);
			
			accountDto.RefStr = String.IsNullOrEmpty(accountDto.RefId) ? SchedulerResource.C_None : resourceService.findResourceById(accountDto.RefId).FullName;
			accountDto.VenderName = mainService.getVenderCfgById(accountDto.VenderId).Name;
			
			return accountDto;
		}

		/// <summary>
		/// An unknown accountId is ignored without an error; the role list replaces the stored
		/// Permissions string completely.
		/// </summary>
		public void updateAccount(string accountId, string refId, IList<RoleCheckBoxItem> roles, string venderIds, string op) {
			Account account = accountDao.Get(accountId);
			if(account != null) {
				account.Permissions = this.roleItemsToStr(roles);
				account.RefId = refId;
				account.UpdatedAt = DateTime.Now;
				account.UpdatedBy = op;
				account.VenderId = venderIds;
				accountDao.Update(account);
			}
		}

		/// <summary>
		/// Reads columns by position in baseQry's select list, so any change to that list must be
		/// made here as well.
		/// </summary>
		private IList<AccountItem> QryToItems(IList<object[]> qry){
			IList<AccountItem> items = new List<AccountItem>();
			foreach(object[] values in qry){
				AccountItem item = new AccountItem();
				item.Id = values[0] as String;
				item.Name = values[1] as String;
				// Uses updatedat when it is set and createdat otherwise, so an account that was
				// never updated shows its creation time.
				item.Timestamp = values[3] != null ? (DateTime) values[3] : (DateTime) values[2];
				if(values[4] != null) 
					item.LastLogin = (DateTime?) values[4];
				int activeFlag = 0;
				// isactive is read through its text form: "1" becomes active and "0" inactive, and
				// text that is not an integer leaves activeFlag at 0, which reads as inactive.
				int.TryParse(values[5].ToString(), out activeFlag);
				item.IsActive = activeFlag > 0;
				
				item.SourceIp = values[7] as string;
				item.RefId = values[8] == null ? null: values[8] as string;
				// When there is no RefId, the joined name text from column 9 is replaced by
				// C_None.
				if(String.IsNullOrEmpty(item.RefId)){
					item.AssoItem = SchedulerResource.C_None;
				}else{
					item.AssoItem = values[9] as string;
				}
				
				item.VenderId = values[10] as string;
				item.VenderName = values[11] as string;
				
				items.Add(item);
			}
			return items;
		}
		
		public IList<AccountItem> getAccountItems() {

			string qry = baseQry + 
				"where 1=1 " +
				"order by a.name";
		
			IList<object[]> result = accountDao.QueryList(qry, null);
			
			return QryToItems(result);		
		}

		public string createAccount(string userName, string pass, IList<RoleCheckBoxItem> roles, string venderIds, bool isActive, string op) {
			return this.createAccount(userName, pass, roleItemsToStr(roles), venderIds, isActive, op);
		}
		
		[UnitOfWork]
		public string createAccount(string userName, string pass, string roles, string venderIds, bool isActive, string op) {
			AccountDto account = getAccountByName(userName);
			if(account != null)
				throw new Exception(SchedulerResource.ErrMsg_Account_NameExist+ "["+userName+"]");
			
			Account acc = new Account();
			acc.Name = userName.ToLower();
			acc.PassSalt = AppUtil.CreateSalt();
			acc.Pass = AppUtil.HashStringSHA1(pass, acc.PassSalt);
			acc.CreatedAt = DateTime.Now;
			acc.IsActive = isActive;
			acc.CreatedBy = op;
			acc.Permissions = roles;
			acc.VenderId = venderIds;
			
			try{
				accountDao.Save(acc);
			} catch(ConstraintException) {
				throw new DupAccountNameException(acc.Name);
			}
			
			return acc.Id;
		}

		/// <summary>
		/// Refuses to deactivate any account named "admin" in any letter case; an unknown id does
		/// nothing.
		/// </summary>
		public void closeAccount(string accountId, string op) {
			Account account = accountDao.Get(accountId);
			if(account != null) {
				if(account.Name.EqualsIgnoreCase("admin")) 
					throw new AccountException(SchedulerResource.ErrMsg_AccountSrv_DisableAdminAcc);

				account.IsActive = false;
				account.UpdatedAt = DateTime.Now;
				account.UpdatedBy = op;
				accountDao.Update(account);
				logger.Info("Account is closed.", account.Id, op);
			}
		}

		/// <summary>
		/// Unlike closeAccount, this has no check on the name.
		/// </summary>
		public void openAccount(string accountId, string op) {
			Account account = accountDao.Get(accountId);
			if(account != null) {
				account.IsActive = true;
				account.UpdatedAt = DateTime.Now;
				account.UpdatedBy = op;
				accountDao.Update(account);
				logger.Info("Account is opened.", account.Id, op);
			}
		}

		public void changePassword(string accountId, string newPass, string op) {
			Account account = accountDao.Get(accountId);
			if(account != null) {
				account.UpdatedAt = DateTime.Now;
				account.UpdatedBy = op;

				// Each change makes a new salt, so the old password no longer matches the stored
				// hash.
				string newPassSalt = AppUtil.CreateSalt();
				string newHashPass = AppUtil.HashStringSHA1(newPass, newPassSalt);

				account.PassSalt = newPassSalt;
				account.Pass = newHashPass;

				accountDao.Update(account);
				logger.Info("Password is changed.", account.Id, op);
			}
		}

		/// <summary>
		/// Returns false for an unknown name, an inactive account (with nothing logged) or a wrong
		/// password. A successful login also saves LastLogin.
		/// </summary>
		public bool Login(string accountName, string pass){
			Account account = accountDao.GetByName(accountName);
			if(account == null)
				return false;
			
			if(!account.IsActive) return false;
			
			if(AppUtil.HashStringSHA1(pass, account.PassSalt).Equals(account.Pass)) {
				logger.Info("Account "+account.Name+" login successful.", account.Id, null);
				account.LastLogin = DateTime.Now;
				accountDao.Update(account);
				return true;
			}else {
				logger.Info("Account "+account.Name+" login failed.", account.Id, null);
				return false;
			}
		}
		
		/// <summary>
		/// Reads the account's comma-separated Permissions and loads each role id. Ids the role
		/// service does not resolve are skipped, and an empty string gives an empty list.
		/// </summary>
		private IList<AppRoleDto> getRoleListByAccountId(String accountId){
			List<AppRoleDto> roles = new List<AppRoleDto>();
			Account account = accountDao.Get(accountId);
			
			if(account != null){
				if(!String.IsNullOrEmpty(account.Permissions)){
					char[] separators = {','};
					String[] roleIds = account.Permissions.Split(separators);
				
					for(int i = 0; i < roleIds.Length; i++){
						AppRoleDto role = roleService.getRoleById(roleIds[i]);
						if(role != null) roles.Add(role);
					}
				}
			}
			return roles;
		}
		
		/// <summary>
		/// The left joins keep accounts that have no vender or linked resource. For those, AssoItem
		/// comes out as ", " from the coalesce, and QryToItems replaces it.
		/// </summary>
		string baseQry =  "select a.Id, a.name, a.createdat, a.updatedat, a.lastlogin,a.isactive,a.permissions, a.sourceip, a.refid, coalesce(ri.lastname,'')||', '||coalesce(ri.firstname,'') as AssoItem, a.VenderId, vc.Name as VenderName "+
                                 "from Account a " +
								 "left join VenderCfg vc on vc.Id = a.VenderId " +
								 "left join resourceinfo ri on ri.Id = a.RefId ";
	}
}
