/*
 * Carries a single integer zoom setting for display, and nothing here limits its range.
 */
namespace Mivorio.Empresarial.Entities.Configuracoes
{
    public class ConfigracacaoVisualizacao
    {
        public int Zoom { get; set; }
    }
}
