using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio
{
    public class PdvItensRepositorio : AbstractRepositorio<LancamentoPdvItens>, IPdvItensRepositorio
    {
        public PdvItensRepositorio(BancoContexto contexto) : base(contexto)
        {
        }
    }
}
