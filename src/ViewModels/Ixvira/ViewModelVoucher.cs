using Microsoft.AspNetCore.Http;
using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Ixvira
{
    // شامل کلاس های اسناد مالی و آیتم های درون اسناد مالی
    public class ViewModelVoucher : ViewModelItemToken
    {
        /// <summary>
        /// Unlike the purchase invoice and receipt, this pairs one voucher with a single line
        /// rather than a list, and both may be null.
        /// </summary>
        public Voucher? Voucher { get; set; }
        public VoucherItem? VoucherItem { get; set; }
    }
}
