/*
 * Looks up an import declaration through the injected BancoContexto by a partial match on its
 * declaration number rather than by exact equality.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Compras
{
    public class DeclaracaoImportacaoServico
    {
        private readonly BancoContexto _contexto;

        public DeclaracaoImportacaoServico(BancoContexto contexto)
        {
            this._contexto = contexto;
        }

        public DeclaracaoImportacao BuscarDeclaracaoImportacaoPorNumeroDi(string numeroDI)
        {
            // Contains matches any declaration whose number includes numeroDI, so the first such
            // row is returned, or null when none matches.
            return _contexto.DeclaracaoImportacao.FirstOrDefault(di => di.NumeroDeclaracao.Contains(numeroDI));
        }

    }
}
