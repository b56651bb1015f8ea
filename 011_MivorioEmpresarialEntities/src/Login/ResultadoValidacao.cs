/*
 * Validation result: an allow/deny flag, Permitir, together with a message.
 */
namespace Mivorio.Empresarial.Entities.Login
{
    public class ResultadoValidacao
    {
        public string Mensagem { get; set; }
        public bool Permitir { get; set; }
    }
}
