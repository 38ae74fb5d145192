/*
 * Maps TutorialActionData to the TutorialActions table. The constructor calls Auto() first, then
 * sets the table name and the primary key.
 */
using System.Linq.Expressions;
using DominoRun.Data.Embedded;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class TutorialActionDataMapping : Taldaza.Data.Mapping.TableMapping<TutorialActionData>
    {
        public TutorialActionDataMapping()
        {
            ParameterExpression lambdaParameter = Expression.Parameter(typeof(TutorialActionData), "i");

            Auto();
            Name("TutorialActions");
            // The key expression i => i.ID is built by reflection on the get_ID method that
            // BaseEntity declares. If GetMethod returned null, Expression.Property would throw
            // here. The second argument is 0.
            SetPrimaryKey(
                Expression.Lambda<System.Func<TutorialActionData, long>>(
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
