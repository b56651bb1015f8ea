/*
 * Maps UsuariosAcessosFiliais through EntidadeBaseMapper with an empty constructor.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class UsuariosAcessosFiliaisMapper : EntidadeBaseMapper<UsuariosAcessosFiliais>
    {
        #region CONSTRUTOR
        public UsuariosAcessosFiliaisMapper() { }
        #endregion
    }
}
