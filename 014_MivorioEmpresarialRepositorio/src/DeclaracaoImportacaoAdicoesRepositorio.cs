/*
 * Lists the additions that belong to one import declaration, filtered by the declaration code.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class DeclaracaoImportacaoAdicoesRepositorio : AbstractRepositorio<DeclaracaoImportacaoAdicoes>, IDeclaracaoImportacaoAdicoesRepositorio
    {
        public DeclaracaoImportacaoAdicoesRepositorio(BancoContexto contexto) : base(contexto)
        {

        }

        public List<DeclaracaoImportacaoAdicoes> ObterAdicoesPorCodigoDeclaracao(int codigoDeclaracao)
        {
            // Returns every matching row in whatever order the database gives. An unknown code
            // yields an empty list, not null.
            return Tabela.Where(x => x.CodigoDeclaracao == codigoDeclaracao).ToList();
        }
    }
}
