/*
 * Lists database call outcomes, with ConectionError at zero as the default value.
 */
namespace RENLALIO.Database{
public enum eStatusDB{
 ConectionError,
 Success,
 QueryError,
 ValueNotFound
}
}
