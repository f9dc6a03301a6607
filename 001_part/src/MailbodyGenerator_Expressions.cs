namespace __MailbodyGenerator.MailBodyGenerator_D98F3B3A__
{
   [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
   public sealed class CompilationFlags
   {
      public const bool EnableCurrentDirectoryWrapper = true;
   }
}
