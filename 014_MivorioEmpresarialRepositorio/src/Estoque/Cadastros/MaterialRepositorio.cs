/*
 * Looks up one Material by its Codigo through the database context passed to the constructor.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Repositorio.Estoque.Cadastros
{
    public class MaterialRepositorio
    {
        private readonly BancoContextoBase _contexto;

        public MaterialRepositorio(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public Material BuscarMaterial(long codigoMaterial)
        {
            // No match yields null; if several rows share the code, whichever the query yields
            // first is returned.
            return _contexto.Materiais.Where(material => material.Codigo == codigoMaterial).FirstOrDefault();
        }
    }
}
