/*
 * Maps TutorialData to the Tutorials table, keyed on the inherited ID. Auto() runs before the name
 * and the key are set.
 */
using System;
using System.Linq.Expressions;
using DominoRun.Data.Embedded;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class TutorialDataMapping : TableMapping<TutorialData>
    {

        public TutorialDataMapping()
        {
            ParameterExpression lambdaParameter = Expression.Parameter(typeof(TutorialData), "i");

            Auto();
            Name("Tutorials");
            // Int64 is long, so the key lambda has the same shape as in the other mappings. If
            // get_ID were not found, Expression.Property would throw.
            SetPrimaryKey(
                Expression.Lambda<Func<TutorialData, Int64>>(
                    Expression.Property(
                        lambdaParameter,
                        typeof(DominoRun.Data.BaseEntity).GetMethod("get_ID", new Type[] { })
                    ),

                    lambdaParameter
                ),

                default(Int64)
            );
        }
    }
}
