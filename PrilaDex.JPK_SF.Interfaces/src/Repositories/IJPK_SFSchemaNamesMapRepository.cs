using PrilaDex.JPK_SF.Interfaces.DTO;

namespace PrilaDex.JPK_SF.Interfaces.Repositories
{
    public interface IJPK_SFSchemaNamesMapRepository
    {
        /// <summary>
        /// Wyciąga z repozytorium na podstawie nazwy schematu ewentualne zamienniki dla elementów jego interfejsu użytkownika.
        /// </summary>
        /// <param name="schemaName">nazwa schematu wg jakiej mają być poszukane zamienniki.</param>
        /// <returns>zamienniki lub null, jeśli żadne zamienniki nie pasują.</returns> 
        JPK_SFUINamesMap GetUINamesMap4Schema(string schemaName);
        /// <summary>
        /// Names shared by all schemas, used alongside the per-schema map.
        /// </summary>
        JPK_SFUINamesMap GetCommonUINamesMap();
    }
}
