// Stand-in for Unimake.DFe: the CIOT (freight payment) messages and services. Only the members the code
// reads. The CIOT web service is not reachable here: every call answers with Temp set to that error.
using System;
using System.Collections.Generic;
using Unimake.Business.DFe.Servicos;

namespace Unimake.Business.DFe.Xml.CIOT
{
    public class GerarIdOperacaoTransporte
    {
        public string CpfCnpjInteressado { get; set; }
    }

    public class DeclaracaoOperacaoTransporte
    {
        public string IdOperacaoTransporte { get; set; }
        public TipoOperacaoTransporteCIOT TipoOperacao { get; set; }
        public string CpfCnpjContratado { get; set; }
        public string RNTRCContratado { get; set; }
        public string CpfCnpjContratante { get; set; }
        public string RNTRCContratante { get; set; }
        public string CpfCnpjDestinatario { get; set; }
        public double ValorFrete { get; set; }
        public DateTime DataDeclaracao { get; set; }
        public bool IndContingencia { get; set; }
        public DateTime DataInicioViagem { get; set; }
        public DateTime DataFimViagem { get; set; }
        public List<Veiculo> Veiculos { get; set; }
        public List<OrigemDestino> OrigemDestino { get; set; }
        public DadosCarga DadosCarga { get; set; }
        public List<InfPagamento> InfPagamento { get; set; }
        public IndicadoresOperacionais InfIndicadoresOperacionais { get; set; }
    }

    public class IndicadoresOperacionais
    {
        public bool IndAltoDesempenho { get; set; }
        public bool IndRetornoVazio { get; set; }
        public bool ComposicaoVeicular { get; set; }
    }

    public class Veiculo
    {
        public string Placa { get; set; }
        public string RNTRCVeiculo { get; set; }
        public string NumeroEixos { get; set; }
    }

    public class Origem
    {
        public string CodigoMunicipioOrigem { get; set; }
        public string CepOrigem { get; set; }
        public string LatitudeOrigem { get; set; }
        public string LongitudeOrigem { get; set; }
    }

    public class Destino
    {
        public string CodigoMunicipioDestino { get; set; }
        public string CepDestino { get; set; }
        public string LatitudeDestino { get; set; }
        public string LongitudeDestino { get; set; }
    }

    public class OrigemDestino
    {
        public Origem Origem { get; set; }
        public Destino Destino { get; set; }
        public string DistanciaPercorrida { get; set; }
        public string QtdViagens { get; set; }
    }

    public class DadosCarga
    {
        public string CodigoNaturezaCarga { get; set; }
        public string PesoCarga { get; set; }
        public TipoCargaCIOT CodigoTipoCarga { get; set; }
        public List<string> ContratantesCargFrac { get; set; }
    }

    public class DadosCargaEncerramento
    {
        public string PesoTotalCarga { get; set; }
    }

    public class InfPagamento
    {
        public TipoPagamentoFreteCIOT TipoPagamento { get; set; }
        public string ChavePix { get; set; }
        public string CpfCnpjCreditado { get; set; }
        public string IdentificadorPix { get; set; }
        public IndicadorPagamento IndPagamento { get; set; }
    }

    public class EncerramentoOperacaoTransporte
    {
        public string CodigoIdentificacaoOperacao { get; set; }
        public List<OrigemDestino> OrigemDestino { get; set; }
        public DadosCargaEncerramento DadosCarga { get; set; }
    }

    public class CancelamentoOperacaoTransporte
    {
        public string CodigoIdentificacaoOperacao { get; set; }
        public string MotivoCancelamento { get; set; }
    }

    public class RetificacaoOperacaoTransporte
    {
        public string CodigoIdentificacaoOperacao { get; set; }
        public double ValorFrete { get; set; }
        public DateTime DataFimViagem { get; set; }
        public List<OrigemDestino> OrigemDestino { get; set; }
        public DadosCarga DadosCarga { get; set; }
    }

    public class ConsultarCIOTGerado
    {
        public string CodigoIdentificacaoOperacao { get; set; }
        public int AnoDeclaracao { get; set; }
    }

    public class ConsultarExcecao
    {
        public string CpfCnpjTransportador { get; set; }
    }

    public class ConsultarFrotaTransportador
    {
        public string CpfCnpjInteressado { get; set; }
        public string CpfCnpjTransportador { get; set; }
        public string RNTRCTransportador { get; set; }
        public List<string> Placas { get; set; }
    }

    public class ConsultarSituacaoTransportador
    {
        public string CpfCnpjInteressado { get; set; }
        public string CpfCnpjTransportador { get; set; }
        public string RNTRCTransportador { get; set; }
    }

    /// <summary>Error the CIOT service answers with.</summary>
    public class ErroCIOT
    {
        public string Error { get; set; }
        public string Message { get; set; }
    }

    /// <summary>Answer of a CIOT call.</summary>
    public class RetornoCIOT
    {
        public string IdOperacaoTransporte { get; set; }
        public string Codigo { get; set; }
        public string Mensagem { get; set; }
        public string Protocolo { get; set; }
        public DateTime? DataCancelamento { get; set; }
        public DateTime? DataEncerramento { get; set; }
        public ErroCIOT Temp { get; set; }
    }
}

namespace Unimake.Business.DFe.Servicos.CIOT
{
    using Xml = Unimake.Business.DFe.Xml.CIOT;

    /// <summary>A CIOT call: the service is not reachable here, so the answer carries that error.</summary>
    public abstract class ServicoCIOT : ServicoBase<Xml.RetornoCIOT>
    {
        /// <summary>
        /// Every subclass drops the message object it is given, so none of it reaches the request
        /// or Result. In Unimake.DFe that object is what gets sent.
        /// </summary>
        protected ServicoCIOT(Configuracao configuracao) : base(null, configuracao) { }

        public override void Executar()
        {
            Result = new Xml.RetornoCIOT { Temp = new Xml.ErroCIOT { Error = "503", Message = "Serviço do CIOT indisponível neste ambiente." } };
        }
    }

    public class GerarIdOperacaoTransporte : ServicoCIOT
    {
        public GerarIdOperacaoTransporte(Xml.GerarIdOperacaoTransporte objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class DeclaracaoOperacaoTransporte : ServicoCIOT
    {
        public DeclaracaoOperacaoTransporte(Xml.DeclaracaoOperacaoTransporte objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class EncerramentoOperacaoTransporte : ServicoCIOT
    {
        public EncerramentoOperacaoTransporte(Xml.EncerramentoOperacaoTransporte objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class CancelamentoOperacaoTransporte : ServicoCIOT
    {
        public CancelamentoOperacaoTransporte(Xml.CancelamentoOperacaoTransporte objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class RetificacaoOperacaoTransporte : ServicoCIOT
    {
        public RetificacaoOperacaoTransporte(Xml.RetificacaoOperacaoTransporte objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class ConsultarCIOTGerado : ServicoCIOT
    {
        public ConsultarCIOTGerado(Xml.ConsultarCIOTGerado objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class ConsultarExcecao : ServicoCIOT
    {
        public ConsultarExcecao(Xml.ConsultarExcecao objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class ConsultarFrotaTransportador : ServicoCIOT
    {
        public ConsultarFrotaTransportador(Xml.ConsultarFrotaTransportador objeto, Configuracao configuracao) : base(configuracao) { }
    }

    public class ConsultarSituacaoTransportador : ServicoCIOT
    {
        public ConsultarSituacaoTransportador(Xml.ConsultarSituacaoTransportador objeto, Configuracao configuracao) : base(configuracao) { }
    }
}
