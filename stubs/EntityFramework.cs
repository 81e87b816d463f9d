// Stand-in for Entity Framework 6 and the SQL Server database behind "name=RDC_Central_DatacenterEntities".
// No EF6 provider for a database that runs here is served, so this keeps the rows in memory, per entity
// type and shared by every context, while the process runs. Add and Remove take effect at SaveChanges,
// which numbers each added row's Id as an identity column would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.Data.Entity
{
    public class DbContext
    {
        private readonly List<IChanges> sets = new List<IChanges>();

        public DbContext(string nameOrConnectionString)
        {
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                if (property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                {
                    IChanges set = (IChanges)Activator.CreateInstance(property.PropertyType);
                    property.SetValue(this, set);
                    sets.Add(set);
                }
            }
        }

        protected virtual void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }

        public int SaveChanges()
        {
            return sets.Sum(set => set.Save());
        }
    }

    internal interface IChanges
    {
        int Save();
    }

    public class DbSet<TEntity> : IEnumerable<TEntity>, IChanges where TEntity : class
    {
        private static readonly List<TEntity> rows = new List<TEntity>();
        private static readonly PropertyInfo id = typeof(TEntity).GetProperty("Id");
        private static int lastId;
        private readonly List<TEntity> added = new List<TEntity>();
        private readonly List<TEntity> removed = new List<TEntity>();

        public TEntity Add(TEntity entity)
        {
            added.Add(entity);
            return entity;
        }

        public TEntity Remove(TEntity entity)
        {
            removed.Add(entity);
            return entity;
        }

        /// <summary>
        /// Only the first key value is compared, and rows added but not yet saved are not found.
        /// EF6 Find also returns the context's unsaved added entities.
        /// </summary>
        public TEntity Find(params object[] keyValues)
        {
            lock (rows)
            {
                return rows.FirstOrDefault(row => id.GetValue(row).Equals(keyValues[0]));
            }
        }

        int IChanges.Save()
        {
            lock (rows)
            {
                foreach (TEntity entity in added)
                {
                    id.SetValue(entity, ++lastId);
                    rows.Add(entity);
                }
                rows.RemoveAll(removed.Contains);
                int count = added.Count + removed.Count;
                added.Clear();
                removed.Clear();
                return count;
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            lock (rows)
            {
                return rows.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DbModelBuilder
    {
    }
}

namespace System.Data.Entity.Infrastructure
{
    public class UnintentionalCodeFirstException : InvalidOperationException
    {
    }
}
