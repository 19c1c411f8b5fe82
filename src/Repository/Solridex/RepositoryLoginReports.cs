/*
 * Records a login or logout event for the user whose PartyRef matches the caller's. It looks the
 * user up in [General].[Users], then inserts one [General].[LoginReports] row stamped with the
 * server's current time. The IsOff flag picks which time column is filled. Outcomes come back as
 * strings rather than exceptions: "Success", a not-found message, or the error text prefixed with
 * "Application Error : ".
 */
using Dapper;
using LorviVan.Database;
using LorviVan.ViewModels.Ixvira;
using System.Data.SqlClient;

namespace LorviVan.Repository.Solridex
{
    public class RepositoryLoginReports
    {
        public string GenerateLoginReports(ViewModelLoginReports value)
        {
            try
            {
                SqlConnection _Connection = new(Database.Connection.SetSolridex());
                string _sql = "SELECT * FROM [General].[Users] Where PartyRef = @PartyRef";
                // PartyRef is compared as a string, and only the first matching user is used. Its
                // Id becomes the UserRef of the new report row.
                var user_id = _Connection.Query<ViewModelLoginReports>(_sql, new { PartyRef = value.PartyRef.ToString() }).FirstOrDefault();

                if (user_id != null)
                {
                    // When IsOff is true, only StartTime is written; when false, only EndTime is.
                    // The other time column is left out of that INSERT entirely.
                    if (value.IsOff)
                    {
                        // The view model's properties become named parameters, so @Id, @StartTime,
                        // @IP, @DeviceName and @IsOff bind to the matching properties.
                        var Parameters = new DynamicParameters(new ViewModelLoginReports()
                        {
                            Id = user_id.Id,
                            StartTime = DateTime.Now,
                            IP = value.IP,
                            DeviceName = value.DeviceName,
                            IsOff = true,
                            EndTime = null
                        });
                        _sql = "INSERT INTO [General].[LoginReports] ( [UserRef] ,[StartTime] ,[IP] ,[DeviceName] ,[IsOff]) VALUES ( @Id, @StartTime, @IP, @DeviceName, @IsOff)";
                        _Connection.Execute(_sql, Parameters);
                    }
                    else
                    {
                        var Parameters = new DynamicParameters(new ViewModelLoginReports()
                        {
                            Id = user_id.Id,
                            StartTime = null,
                            EndTime = DateTime.Now,
                            IP = value.IP,
                            DeviceName = value.DeviceName,
                            IsOff = false,
                        });
                        _sql = "INSERT INTO [General].[LoginReports] ( [UserRef],[EndTime] ,[IP] ,[DeviceName] ,[IsOff]) VALUES ( @Id, @EndTime, @IP, @DeviceName, @IsOff)";
                        _Connection.Execute(_sql, Parameters);
                    }

                    return "Success";
                }

                // Nothing is inserted when no user matches; the caller must read this string to
                // tell it apart from "Success".
                return "Application Error : Party Not Found";
            }

            catch (Exception _Exception)
            {
                // Only the outer exception's message is returned, unlike RepositoryLastIdChecker,
                // which prefers the inner one.
                return "Application Error : " + _Exception.Message;
            }

        }

    }

}
