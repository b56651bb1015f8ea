namespace IntegradorTerceiroDocFiscal.Enums
{
    /// <summary>
    /// The provider's environment: each one has its own base address in the settings.
    /// </summary>
    public enum AmbienteEnum
    {
        Producao = 1,
        Teste = 2
    }
}

namespace IntegradorTerceiroDocFiscal.DTos
{
    /// <summary>
    /// A provider reply: Sucesso when the call answered 2xx, StatusRetorno its HTTP status; Dados is the reply's JSON text, which
    /// the callers deserialize with Dados.ToString().
    /// </summary>
    public class RetornoDTo
    {
        public bool Sucesso { get; set; }
        public Entidades.Enums.StatusRetornoEnum StatusRetorno { get; set; }
        public object Dados { get; set; }
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.DTos.Servico
{
    /// <summary>
    /// A service (the item of a service invoice) as sent to the provider. Its callers fill no
    /// field yet.
    /// </summary>
    public class ServicoDTo
    {
    }
}

namespace IntegradorTerceiroDocFiscal.Entidades.Interfaces
{
    using IntegradorTerceiroDocFiscal.DTos;
    using IntegradorTerceiroDocFiscal.Entidades.DTos.Servico;

    public interface IMetodosServico
    {
        RetornoDTo Emitir(ServicoDTo servico);
        RetornoDTo Consultar(string idServico);
        RetornoDTo Alterar(string idServico);
    }
}
