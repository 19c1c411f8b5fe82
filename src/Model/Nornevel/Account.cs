using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// Maps ACC.Account, the chart of accounts that the other entities point at.
    /// </summary>
    [Table("ACC.Account")]
    public class Account
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AccountId { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// Maps ACC.AccountTopic, linking an account to a topic.
    /// </summary>
    [Table("ACC.AccountTopic")]
    public class AccountTopic
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AccountTopicId { get; set; }
    }

    /// <summary>
    /// Maps ACC.AccountType.
    /// </summary>
    [Table("ACC.AccountType")]
    public class AccountType
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AccountTypeId { get; set; }
    }
}
