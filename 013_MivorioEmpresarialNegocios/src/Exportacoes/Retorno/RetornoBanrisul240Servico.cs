/*
 * Reads a Banrisul CNAB 240 return file's text through a LeitorBancario typed to the segment A
 * detail record and returns the parsed records as a list.
 */
using System.Collections.Generic;
using Mivorio.ArquivosBancarios;
using Mivorio.ArquivosBancarios.Bancos.Banrisul.Entidade;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Retorno
{
    public class RetornoBanrisul240Servico
    {
        private readonly LeitorBancario<RegistroDetalheBanrisulCnab240A> _leitorBancario;

        public RetornoBanrisul240Servico(string dadosArquivoRetorno)
        {
            _leitorBancario = new LeitorBancario<RegistroDetalheBanrisulCnab240A>(dadosArquivoRetorno);
        }

        public List<RegistroDetalheBanrisulCnab240A> ObterSegmentosA()
        {
            return _leitorBancario.LerInformacoes();
        }
    }
}
