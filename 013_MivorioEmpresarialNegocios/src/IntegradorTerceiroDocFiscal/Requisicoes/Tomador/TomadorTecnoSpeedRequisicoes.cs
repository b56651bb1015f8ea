/*
 * Creates or updates a client's service-taker record through the TecnoSpeed requests. The client's
 * stored data is loaded and mapped to a DTO, the remote record is looked up by the unformatted
 * CPF/CNPJ, and the code then registers a new record or alters the existing one.
 */
using IntegradorTerceiroDocFiscal.DTos.Nfse;
using IntegradorTerceiroDocFiscal.Enums;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Tomador;
using Mivorio.Empresarial.Utilitarios;

namespace IntegradorTerceiroDocFiscal.Requisicoes.Tomador
{
    public class TomadorTecnoSpeedRequisicoes : TomadorTecnoSpeedRequisicoesBase
    {
        #region CONSTRUTORES
        public TomadorTecnoSpeedRequisicoes(BancoContextoBase contexto, AmbienteEnum ambienteEnum) 
            : base(contexto, ambienteEnum) { }
        #endregion CONSTRUTORES
    
        public void CadastrarTomador(int codigoCliente)
        {
            var tomadorDb = _buscaEntidadeServico.BuscarDadosTomadorTecnoSpeed(codigoCliente);
            var tomadorTecnoSpeed = PopularTomadorDTo(tomadorDb);
            // The lookup uses the unformatted document number, and a null handled result is what
            // sends the flow to registration.
            var retornoConsultaTomador = TratarRetornoCadastroTomador(_requisicoesTomador.ConsultarTomador(tomadorDb.Tomador.NumeroCPFCNPJSemFormatacao));

            if (retornoConsultaTomador == null)
            {
                // Data is fetched and mapped again here rather than reusing tomadorTecnoSpeed.
                _requisicoesTomador.CadastrarTomador(PopularTomadorDTo(_buscaEntidadeServico.BuscarDadosTomadorTecnoSpeed(codigoCliente)));
            }
            else
            {
                // The alteration only runs when the comparison returns true, and it is keyed by
                // the DTO's CpfCnpj.
                if (UtilitarioObjeto.CompararValorObjetos(tomadorTecnoSpeed, retornoConsultaTomador, typeof(TomadorDTo), true))
                    _requisicoesTomador.AlterarTomador(tomadorTecnoSpeed.CpfCnpj, tomadorTecnoSpeed);
            }
        }
    }
}
