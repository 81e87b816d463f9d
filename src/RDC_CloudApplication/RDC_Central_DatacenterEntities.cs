/*
 * Entity Framework context that opens the connection string named RDC_Central_DatacenterEntities
 * and exposes the users and transactions tables; throwing in OnModelCreating blocks code-first
 * model building.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Remote_Device_Controller_CloudApp
{
    public class RDC_Central_DatacenterEntities : DbContext
    {
        public RDC_Central_DatacenterEntities()
            : base("name=RDC_Central_DatacenterEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<RDC_Users> RDC_Users { get; set; }
        public virtual DbSet<Transaction> Transactions { get; set; }
    }
}
