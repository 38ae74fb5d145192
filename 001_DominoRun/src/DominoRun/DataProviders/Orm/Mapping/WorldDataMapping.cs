/*
 * Maps WorldData to the Worlds table, calling Auto() and then naming the table and keying it on
 * the ID that BaseEntity declares.
 */
using System.Linq.Expressions;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class WorldDataMapping : Taldaza.Data.Mapping.TableMapping<Data.Embedded.WorldData>
    {
        public WorldDataMapping()
        {
            ParameterExpression lambdaParameter = Expression.Parameter(typeof(Data.Embedded.WorldData), "i");

            Auto();
            Name("Worlds");
            // No using imports the namespace of Data.Embedded.WorldData, so the name is found
            // through the enclosing namespaces. The key getter comes from BaseEntity by
            // reflection.
            SetPrimaryKey(
                Expression.Lambda<System.Func<Data.Embedded.WorldData, long>>(
                    Expression.Property(
                        lambdaParameter,
                        typeof (DominoRun.Data.BaseEntity).GetMethod("get_ID", new System.Type[] {})
                    ),

                    lambdaParameter
                ),

                default(long)
            );
        }
    }
}
