using System;
using System.Threading.Tasks;
using Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Empresa;
using Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Interfaces;
using Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Nfse;

namespace Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais
{
    /// <summary>
    /// The one entry point to the electronic-documents service for a company and branch.
    /// </summary>
    public class MivorioDocFiscaisServico : IMetodosMivorioDocFiscais
    {
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;

        public MivorioDocFiscaisServico(int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        public NfseMivorioDocFiscaisServico NfseServico() => new NfseMivorioDocFiscaisServico(_codigoEmpresa, _codigoFilial);

        public EmpresaMivorioDocFiscaisServico EmpresaServico() => new EmpresaMivorioDocFiscaisServico(_codigoEmpresa, _codigoFilial);

        /// <summary>
        /// Sends the entry's service invoice; true when the service gave it an id. Outside grouped
        /// billing an answer without an id is an error; in grouped billing it is just false.
        /// </summary>
        public async Task<bool> EmitirNotaServico(int codigoLancamento, bool faturamentoAgrupado)
        {
            var notaFiscal = await NfseServico().EmitirNotaFiscal(codigoLancamento).ConfigureAwait(false);
            if (!string.IsNullOrEmpty(notaFiscal?.Id))
                return true;
            if (!faturamentoAgrupado)
                throw new Exception("A nota fiscal de serviço não foi aceita pelo serviço de documentos fiscais.");
            return false;
        }
    }
}
